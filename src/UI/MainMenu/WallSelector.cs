/*
 * One selectable wall on the level choice screen. Selection state lives in static PlayerPrefs
 * properties keyed by GameObject name, so it survives restarts and is shared by every
 * WallSelector. Init turns on the Toggle of the wall whose name was saved. When its Toggle
 * changes, the selected wall records its name, scene and background texture and shows the level
 * panel. Any listener is told about both selection and deselection.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.MainMenu
{
    public class WallSelector : MonoBehaviour
    {
        public delegate void WallSelectedEvent(string levelName, bool selected);

        public WallSelectedEvent OnWallSelected;

        public Texture2D LevelBackground;

        [Tooltip("Displayed when the level becomes available")]
        public GameObject NewWallArrow;
        [HideInInspector]
        public string Scene;

        public LevelSelectionPanel LevelSelectionPanel;

        public Toggle LeToggle;

        public Image WallImage;

        public Image CompletionGauge;

        public static string SelectedWall
        {
            get
            {
                // With nothing saved, the default wall name depends on GameMode.Version.
                return PlayerPrefs.GetString("SelectedWall", global::Init.GameMode.Version == global::Init.GameMode.Versions.LightAubonne2016 ? "MAIN GATE" : "MAIN WALL");
            }

            set
            {
                PlayerPrefs.SetString("SelectedWall", value);
            }
        }

        public static string LevelBackgroundTexture
        {
            get
            {
                return PlayerPrefs.GetString("LevelBackgroundTexture", string.Empty);
            }

            set
            {
                PlayerPrefs.SetString("LevelBackgroundTexture", value);
            }
        }

        public static string SelectedScene
        {
            get
            {
                return PlayerPrefs.GetString("SelectedScene", string.Empty);
            }

            set
            {
                PlayerPrefs.SetString("SelectedScene", value);
            }
        }

        public void Init()
        {
            LeToggle.isOn = SelectedWall == name;
        }

        public void OnSelectionChanged()
        {
            bool isTrulySelected = LeToggle.isOn;
            LevelSelectionPanel.gameObject.SetActive(isTrulySelected);

            if (isTrulySelected)
            {
                SelectedWall = name;
                SelectedScene = Scene;
                LevelBackgroundTexture = LevelBackground.name;

                LevelSelectionPanel.UpdateText(name);
            }

            if (OnWallSelected != null)
            {
                OnWallSelected(gameObject.name, isTrulySelected);
            }
        }

        public void SetCompletionPercentage(float current, float total)
        {
            // Divides by total - 1, then holds values just below full at 0.9 so only a complete
            // run fills the gauge. For example, 19 of 21 gives 0.95, shown as 0.9, while 20 of 21
            // gives 1.0 and stays full.
            CompletionGauge.fillAmount = current / (total - 1);

            // Fill the gauge more step by step.
            if (CompletionGauge.fillAmount > 0.9f && CompletionGauge.fillAmount < 0.999f)
            {
                CompletionGauge.fillAmount = 0.9f;
            }
        }
    }
}
