/*
 * The panel beside the walls on the level choice screen. WallSelector shows it while a wall is
 * selected and gives it the wall's name to display.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.MainMenu
{
    public class LevelSelectionPanel : MonoBehaviour
    {
        public Text WallName;

        public void UpdateText(string wallName)
        {
            WallName.text = wallName;
        }
    }
}
