/*
 * On step start, hides the retry and back buttons and sets the weapons flag. MenuSelector only
 * acts on that flag when the gun factory flag is also set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Tutorial.game_specifics.Work
{
	public class OverrideEGP : WorkStep
	{
		public Button GunFactoryButton;
        public GameObject RetryButton;
        public GameObject BackButton;

		public override void WorkStepIn()
		{
            RetryButton.SetActive(false);
            BackButton.SetActive(false);
			Navigation.LoadWeaponsOnMenuLoad = true;
		}
	}
}
