// The start: does the engine's part only. It builds the boot scene from the game's own classes,
// runs frames and prints what loads. Scenes are not written: for the tutorial scene ("chapter0")
// it only saves the tutorial flag and goes on to the menu, as the end of the tutorial does.
using Common;
using Init;
using Init.Story;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "chapter0")
                return;
            PlayerPrefs.SetInt("TUTO_FIRST_TIME", 1);
            Navigation.Instance.LoadMenu();
        };

        var boot = new GameObject("Boot");
        boot.SetActive(false);
        var gameMode = boot.AddComponent<GameMode>();
        gameMode.ParamTargetGroup = GameMode.TargetGroups.Mobile;
        gameMode.ParamVersion = GameMode.Versions.Full;
        boot.AddComponent<Navigation>();
        new GameObject("Story").AddComponent<InMenuStory>().gameObject.AddComponent<WaitForMe>();
        new GameObject("Sound").AddComponent<WaitForMe>();
        boot.AddComponent<GameLoader>();
        boot.SetActive(true);

        Engine.Run(3);
        Debug.Log("Active scene: " + SceneManager.GetActiveScene().name);
    }
}
