/*
 * Makes its RectTransform tall enough for every child of its GridLayoutGroup, whose
 * constraintCount is the number of columns. For example, 7 children in 3 columns give 3 rows.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
    [RequireComponent(typeof(GridLayoutGroup))]
    public class GridLayoutExpender : MonoBehaviour
    {
        public void Refresh()
        {
            var grid = GetComponent<GridLayoutGroup>();
            var rect = GetComponent<RectTransform>();

            int columns = Mathf.Max(1, grid.constraintCount);
            int rows = (transform.childCount + columns - 1) / columns;
            float height = rows * grid.cellSize.y + Mathf.Max(0, rows - 1) * grid.spacing.y;

            rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
        }
    }
}
