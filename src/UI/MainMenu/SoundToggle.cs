/*
 * Keeps the saved sound choice and applies it. The object survives scene loads and re-applies the
 * stored preference in Awake. The attached Toggle shows the muted state, so the Toggle being on
 * means sound is off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.MainMenu
{
    public class SoundToggle : MonoBehaviour
    {

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            SetSound(SoundPref);
        }

        void Start()
        {
            Toggle toggle = this.GetComponent<Toggle>();

            if (toggle != null)
                toggle.isOn = !SoundPref;
        }

        /// <summary>
        /// Another accessor for the toggle, since it does not the same way it works
        /// </summary>
        public void SetMute(bool on)
        {
            SetSound(!on);
        }

        public void SetSound(bool on)
        {
            // The preference is saved even when no AudioController exists yet, so a later Awake
            // can apply it.
            if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist())
            {
                AudioController.MuteSound(!on);
                AudioController.EnableMusic(on);
            }
            SoundPref = on;
        }

        public static bool SoundPref
        {
            get
            {
                // Defaults to 1, so sound is on before any choice is saved.
                return PlayerPrefs.GetInt("AudioPref", 1) == 1;
            }

            set
            {
                PlayerPrefs.SetInt("AudioPref", value ? 1 : 0);
            }
        }

    }
}
