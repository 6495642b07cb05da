/*
 * Central scene switching. Every load goes through LoadLevel, which shows the loading screen,
 * saves PlayerPrefs and stats, resets the time scale, and may swap a menu load for an unseen story
 * narration scene. Before loading the menu, callers leave read-once PlayerPrefs flags that tell
 * MenuSelector whether to open the gun factory and its weapons tab. Loading the game scene resets
 * the temporary stats.
 */
using Init.Story;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UI
{
    using Init;

    public class Navigation : MonoBehaviour {

		public static Navigation Instance { get; private set; }

        public GameObject LoadingUI;

		public static readonly string  N_Game = "game";
		public static readonly string  N_Menu = "main_menu";
		public static readonly string N_GunFactory = "openmenu_gunfactory";
        public static readonly string N_Tutorial = "level0";
		public static readonly string  N_Weapons = "openmenu_weapons";

		void Awake()
		{
			Instance = this;

			SceneManager.sceneLoaded += OnLevelLoaded;
		}

		void OnDestroy()
		{
			SceneManager.sceneLoaded -= OnLevelLoaded;
		}

		public void OnLevelLoaded(Scene scene, LoadSceneMode mode)
		{
			if (scene.name == N_Game)
			{
                Debug.Log("RESET TEMP STATS");
			    Stats.Instance.ResetTempStats();
			}
		}

		public void LoadGameLevel()
		{
			LoadLevel(N_Game);
		}

		public void Play()
		{
			LoadGameLevel();
		}        

	    public void LoadTutorial()
	    {
	        LoadLevel(N_Tutorial);
	    }

	    public void LoadMenu()
		{
			LoadGunFactoryOnMenuLoad = false;
			LoadWeaponsOnMenuLoad = false;
			LoadLevel(N_Menu);
		}

		public void LoadGunFactory()
		{
			LoadGunFactoryOnMenuLoad = true;
			LoadLevel(N_Menu);
		}

		public static bool LoadGunFactoryOnMenuLoad
		{
			get
			{
				// Reading returns the stored flag and clears it, so each set acts once and a
				// second read gives false.
				bool returnMe = PlayerPrefs.GetInt(N_GunFactory, 0) == 1;
				LoadGunFactoryOnMenuLoad = false;
				return returnMe;
			}

			set
			{
				PlayerPrefs.SetInt(N_GunFactory, value ? 1 : 0);
			}
		}

		public static bool LoadWeaponsOnMenuLoad
		{
			get
			{
				bool returnMe = PlayerPrefs.GetInt(N_Weapons, 0) == 1;
				LoadWeaponsOnMenuLoad = false;
				return returnMe;
			}

			set
			{
				PlayerPrefs.SetInt(N_Weapons, value ? 1 : 0);
			}
		}

	    public void LoadLevel(string levelName)
	    {
	        if (Instance.LoadingUI != null)
	        {
	            Instance.LoadingUI.SetActive(true);
	        }

	        PlayerPrefs.Save();

	        // The narration is marked seen before loading, so it replaces a menu load only once.
	        // The redirect is skipped in the LightAubonne2016 version.
	        if (Story.Instance != null && levelName == N_Menu && Story.NarrationScene != string.Empty && !Story.Instance.HasSeenNarration(Story.NarrationScene) && GameMode.Version != GameMode.Versions.LightAubonne2016)
	        {
	            levelName = Story.NarrationScene;
	            Story.Instance.SetNarrationDone(Story.NarrationScene);
	        }

	        Stats.Instance.Save();
	        // Restores normal time so a time scale changed in the current scene is not carried
	        // into the next one.
	        Time.timeScale = 1;
	        SceneManager.LoadScene(levelName);
		}

		public void Quit()
		{
			PlayerPrefs.Save();
			Application.Quit();
		}

	}
}
