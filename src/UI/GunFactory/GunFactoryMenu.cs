/*
 * The gun factory's two tabs: upgrades and weapons. Going to one shows its panel and hides the
 * other. The tabs have no slide of their own, so the switch is immediate whether or not now is
 * set; now only says the caller wants no animation.
 */
using UnityEngine;

namespace UI.GunFactory
{
	public class GunFactoryMenu : MonoBehaviour
	{
		public GameObject UpgradesPanel;
		public GameObject WeaponsPanel;

		public void GoToUpgradesMenu(bool now)
		{
			WeaponsPanel.SetActive(false);
			UpgradesPanel.SetActive(true);
		}

		public void GoToWeaponsMenu(bool now)
		{
			UpgradesPanel.SetActive(false);
			WeaponsPanel.SetActive(true);
		}
	}
}
