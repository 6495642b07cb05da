/*
 * Copies another Toggle's on/off state onto this object's Toggle. It does this once at Start and
 * again whenever OnOtherToggleSelected is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.MainMenu
{
    /// <summary>
    /// The UI cannot handle clicks on multiple Toggles. This workaround uses this script to mimic
    /// another toggle and not have a Group attached
    /// </summary>
    [RequireComponent(typeof(Toggle))]
	public class ToggleImitator : MonoBehaviour
	{
        private Toggle _toggle;

        public Toggle OtherToggle;

        private void Start()
        {
            _toggle = GetComponent<Toggle>();
            _toggle.isOn = OtherToggle.isOn;
        }

        public void OnOtherToggleSelected()
        {
            // This can be called before Start, so the Toggle is fetched here too.
            if (_toggle == null)
            {
                _toggle = GetComponent<Toggle>();
            }

            _toggle.isOn = OtherToggle.isOn;
        }
    }
}
