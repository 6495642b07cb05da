/*
 * Boots the game from a disabled object holding the game mode, navigation and loader, next to two
 * WaitForMe objects, and runs two frames. A first start should open the tutorial chapter, and a
 * set tutorial flag should open the menu.
 */
using Common;
using Init;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    private static void Boot()
    {
        var boot = new GameObject("Boot");
        // Inactive until every component is added, so none of them starts before ParamVersion and
        // the loader are in place.
        boot.SetActive(false);
        boot.AddComponent<GameMode>().ParamVersion = GameMode.Versions.Full;
        boot.AddComponent<Navigation>();
        new GameObject("A").AddComponent<WaitForMe>();
        new GameObject("B").AddComponent<WaitForMe>();
        boot.AddComponent<GameLoader>();
        boot.SetActive(true);
        Engine.Run(2);
    }

    [Fact]
    public void FirstStartLoadsTheTutorialChapterThenTheMenu()
    {
        Boot();
        Assert.Equal("chapter0", SceneManager.GetActiveScene().name);

        Engine.Reset();
        PlayerPrefs.SetInt("TUTO_FIRST_TIME", 1);
        Boot();
        Assert.Equal(Navigation.N_Menu, SceneManager.GetActiveScene().name);
    }
}
