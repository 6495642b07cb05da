/*
 * Runs the main menu scene. On start it plays the menu music, then either snaps the gun factory
 * open on its upgrades or weapons tab or shows the plain menu, as chosen by read-once flags
 * Navigation stored before the load. The gun factory and rewards panels are MenuSimplePositioner
 * slides, and showing the main menu hides both. Escape backs out one level per press: it refuses
 * an open confirm box first, then closes any visible panel, and otherwise asks to quit. Each panel
 * switch also moves keyboard and gamepad focus to that screen's default item.
 */
using Init.Story;
using UI.GunFactory;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI.MainMenu
{
	public class MenuSelector : MonoBehaviour 
	{
		public static MenuSelector Instance { get; private set; }

	    public MenuSimplePositioner Rewards;
	    public MenuSimplePositioner GunFactory;

		public GunFactoryMenu GunFacMenu;
		public ConfirmBox ConfirmBox;

		public Navigation Navigation;

		public GameObject GunFacDefaultNavigationItem;
		public GameObject MainMenuDefaultNavigationItem;

	    public RectMask2D UiMask;

	    private void Awake()
		{
		    Instance = this;
		    UiMask.enabled = true;
	    }

		private void Start()
		{
			AudioController.Play("Menu");

			// Reading this flag clears it. The weapons flag is only read, and so only cleared,
			// when this one was set.
			if (Navigation.LoadGunFactoryOnMenuLoad)
			{
				if (Navigation.LoadWeaponsOnMenuLoad)
				{
					ShowWeaponsNow();
				}
				else
				{
					ShowUpgradesNow();
				}
			}
			else
			{
				ShowMainMenu();
			}

		}

		public void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (ConfirmBox.gameObject.activeSelf)
				{
					ConfirmBox.Refuse();
				}
				else
				{

				    if (GunFactory.IsVisible || Rewards.IsVisible)
				    {
				        ShowMainMenu();
				    }
				    else
				    {
				        AskQuit();
				    }
				}
			}
		}

		private void HideAll()
		{
		    GunFactory.Hide();
		    Rewards.Hide();
		}

		private void ShowGunFactoryNow()
		{
			Stats.Instance.AddGunFacOpened();
            GunFactory.ShowNow();
		    EventSystem.current.SetSelectedGameObject(GunFacDefaultNavigationItem);
		}

		public void ShowGunFactory()
		{
		    Stats.Instance.AddGunFacOpened();

            GunFactory.Show();
		    EventSystem.current.SetSelectedGameObject(GunFacDefaultNavigationItem);
		}

	    public void ShowRewards()
	    {
	        Rewards.Show();
	    }

		private void ShowUpgradesNow()
		{
			ShowGunFactoryNow();
			GunFacMenu.GoToUpgradesMenu(true);
		}

		private void ShowWeaponsNow()
		{
			ShowGunFactoryNow();
			GunFacMenu.GoToWeaponsMenu(true);
		}

		public void ShowMainMenu()
		{
			HideAll();
            EventSystem.current.SetSelectedGameObject(MainMenuDefaultNavigationItem);
		}

		public void AskQuit()
		{
			ConfirmBox.PromptYesNo = "Leave the battlefield?";
			ConfirmBox.OnConfirm += () => { Navigation.Quit(); };
			ConfirmBox.gameObject.SetActive(true);
		}
	}
}
