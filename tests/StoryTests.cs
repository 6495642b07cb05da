/*
 * Checks how GameMode reads its settings and the cheat file, the scene order Navigation follows,
 * and Story loading, saving and migration of the "Progression" JSON in PlayerPrefs, along with
 * medals and the Stats counters. Mode, Load and Nav build the GameMode, a Story subclass and the
 * menu setup that most tests start from. Restart stands for a new run, so the checks after it read
 * only what was written to PlayerPrefs or saved. State is shared through PlayerPrefs,
 * Stats.Instance and static fields, and GameTest clears PlayerPrefs before each test.
 */
using System;
using System.IO;
using System.Linq;
using Base;
using Init;
using Init.Story;
using Player;
using Player.BigGuns;
using Player.Cannon.Bullets;
using Player.Recycler;
using Player.SpecialAbilities;
using Player.SpecialAbilities.SuperFreeze;
using UI;
using UI.MainMenu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests : GameTest
{
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The object stays inactive while the parameters are set, so the component's Awake and
    /// OnEnable see them only once it is activated.
    /// </summary>
    static void Mode(GameMode.Versions v)
    {
        var g = new GameObject("M"); g.SetActive(false);
        var m = g.AddComponent<GameMode>();
        m.ParamVersion = v; m.ParamTargetGroup = GameMode.TargetGroups.PCConsole; m.ParamUseRotationReload = true;
        g.SetActive(true);
    }

    /// <summary>
    /// One engine step lets the story run its startup, which loads its data before the caller reads
    /// it.
    /// </summary>
    static T Load<T>() where T : Story
    {
        var s = new GameObject("S").AddComponent<T>(); Engine.Step(); return s;
    }

    static Navigation Nav(GameMode.Versions v)
    {
        // Stats are initialised before the mode and the menu story are created, which is the order
        // the navigation tests rely on.
        Stats.Instance.Init(); Mode(v);
        var n = new GameObject("N").AddComponent<Navigation>();
        Load<InMenuStory>(); return n;
    }

    // A new run: PlayerPrefs read back from the saved file.
    static void Restart()
    {
        // The data path is switched away only for the HasKey call and restored before any test
        // code touches PlayerPrefs again.
        Engine.Reset();
        const string K = "GAME_DATA_PATH";
        var p = Application.persistentDataPath;
        Environment.SetEnvironmentVariable(K, p + "x"); PlayerPrefs.HasKey(""); Environment.SetEnvironmentVariable(K, p);
    }

    [Theory]
    [InlineData(GameMode.Versions.Full, false)]
    [InlineData(GameMode.Versions.LightAubonne2016, true)]
    public void GameModeStoresSettingsAndFollowsCheatFile(GameMode.Versions v, bool cheat)
    {
        // IsDebugMode starts as the opposite of the expected result, so the assert proves Mode
        // itself set it from the cheat file.
        ABigGun.SelectedBigGun = ABigGun.BigGunType.NONE; GameMode.IsDebugMode = !cheat;
        if (cheat) File.WriteAllText(GameMode.CheatFile(), "");
        // The cheat file is deleted right after Mode reads it, so it can't reach later tests.
        Mode(v); File.Delete(GameMode.CheatFile());
        Assert.Equal(GameMode.TargetGroups.PCConsole, GameMode.Target);
        Assert.Equal(v, GameMode.Version);
        Assert.True(GameMode.UseRotationReload && GameMode.IsDebugMode == cheat);
        // Only the light version preselects the Vulcain gun and marks the tutorial key
        // "TUTO_SPECAB_3" as 1.
        var light = v == GameMode.Versions.LightAubonne2016;
        Assert.Equal(light, ABigGun.SelectedBigGun == ABigGun.BigGunType.VULCAIN_GUN);
        Assert.Equal(light ? 1 : 0, PlayerPrefs.GetInt("TUTO_SPECAB_3"));
    }

    [Fact]
    public void NavigationLoadsScenesNarrationOnceResetsGameStats()
    {
        // The first LoadMenu goes to the narration scene because it hasn't been seen yet. It also
        // shows the loading UI and restores timeScale from 0 to 1. The second call goes straight
        // to the menu.
        var n = Nav(GameMode.Versions.Full);
        var ui = new GameObject("L"); ui.SetActive(false);
        n.LoadingUI = ui; Time.timeScale = 0;
        n.LoadMenu(); Assert.Equal("narration", Scene);
        Assert.True(ui.activeSelf && Time.timeScale == 1);
        n.LoadMenu(); Assert.Equal(Navigation.N_Menu, Scene);
        n.LoadTutorial(); Assert.Equal(Navigation.N_Tutorial, Scene);
        // Play resets per-game stats only, so after the shot the game count is 0 and the overall
        // count is 1.
        Stats.Instance.AddShot();
        n.Play(); Assert.Equal(Navigation.N_Game, Scene);
        Assert.Equal(new[] { 0, 1 }, new[] { Stats.Instance.GetBulletShotCount(), Stats.Instance.GetBulletShotCount(false) });
        // Quit must persist PlayerPrefs, since "q" is read back after Restart.
        PlayerPrefs.SetInt("q", 1); n.Quit(); Restart();
        Assert.Equal(1, PlayerPrefs.GetInt("q"));
    }

    [Fact]
    public void LightVersionSkipsNarration()
    {
        Nav(GameMode.Versions.LightAubonne2016).LoadMenu();
        Assert.Equal(Navigation.N_Menu, Scene);
    }

    [Fact]
    public void MenuFlagsAreReadOnceAndClearedByLoadMenu()
    {
        var n = Nav(GameMode.Versions.Full);
        // Each flag clears itself when read. The array is built left to right, so the gun-factory
        // flag reads true then false, and the weapons flag, still true after LoadGunFactory, also
        // reads true then false.
        Navigation.LoadWeaponsOnMenuLoad = true; n.LoadGunFactory();
        Assert.Equal(new[] { true, false, true, false }, new[] { Navigation.LoadGunFactoryOnMenuLoad, Navigation.LoadGunFactoryOnMenuLoad, Navigation.LoadWeaponsOnMenuLoad, Navigation.LoadWeaponsOnMenuLoad });
        // LoadMenu clears both flags even when neither is read.
        Navigation.LoadWeaponsOnMenuLoad = Navigation.LoadGunFactoryOnMenuLoad = true;
        n.LoadMenu(); Assert.False(Navigation.LoadGunFactoryOnMenuLoad || Navigation.LoadWeaponsOnMenuLoad);
    }

    [Fact]
    public void StoryLoadsAndKeepsBalancesAndNarrationOnRestart()
    {
        // The handler is removed right after the first load so the reload after Restart doesn't
        // count, leaving raised at exactly 1.
        var raised = 0; Action h = () => raised++;
        Story.StoryLoaded += h;
        var s = Load<InMenuStory>();
        Story.StoryLoaded -= h;
        Assert.True(s.IsStoryLoaded && raised == 1 && !s.HasSeenNarration("narration"));
        Assert.Equal("narration", Story.NarrationScene);
        s.MetalAvailable = 60; s.GemsAvailable = 7; s.HasPremiumRecycler = true;
        // Save persists the balances and the premium flag, and SetNarrationDone persists the
        // narration mark. Both survive Restart.
        s.Save(); s.SetNarrationDone("narration"); Restart();
        s = Load<InMenuStory>();
        Assert.Equal(new[] { 60, 7 }, new[] { s.MetalAvailable, s.GemsAvailable });
        Assert.True(s.HasPremiumRecycler && s.HasSeenNarration("narration"));
    }

    [Theory]
    [InlineData(0, 150, 100)]
    [InlineData(1, 150, 150)]
    public void MetalIsCappedByStorage(int level, int metal, int kept)
    {
        PlayerPrefs.SetString("Progression", "{\"version\":2,\"upgrade_metal_storage\":" + level + "}");
        var s = Load<InMenuStory>(); s.MetalAvailable = metal;
        Assert.Equal(kept, s.MetalAvailable);
    }

    [Fact]
    public void InGameStoryPreparesPlayerStoresMedalAndAddsRecycled()
    {
        PlayerPrefs.SetString("Progression", "{\"version\":2,\"upgrade_ammo_capacity\":2,\"upgrade_bullet_damage\":3}");
        ASpecialAbility.SelectedSpecialAbility = ASpecialAbility.SpecialAbilities.TIMEFREEZE;
        var ship = new GameObject("P").AddComponent<SpaceShip>();
        var f = new GameObject("F").AddComponent<SuperFreeze>();
        f.transform.SetParent(ship.transform);
        f.Type = ASpecialAbility.SpecialAbilities.TIMEFREEZE;
        var r = new GameObject("R").AddComponent<Recycler>();
        var s = Load<InGameStory>();
        // The upgrades in the save give ammo capacity 2 → 30 and bullet damage 3 → factor 1.35.
        // The factor is static, so it is reset before the next asserts.
        Assert.Equal(new[] { 30, 1.35f }, new[] { r.AmmoCapacity, Bullet.BonusHitFactor });
        Bullet.BonusHitFactor = 1;
        Assert.True(ship.CurrentSpecialAbility == f && Story.NarrationScene == "");
        LevelSelector.SelectedLevel = "chapter1";
        // The medal is stored under "level_1", taken from the selected "chapter1", and a base
        // health of 60 yields SILVER.
        MainBase.FinalBaseHealth = 60; s.CurrentLevelCompleted();
        Recycler.MetalRecycled = 30; Recycler.GemsRecycled = 3;
        // GameEnded must add the static recycled totals to the saved balances, or the menu story
        // would read 0 after Restart.
        s.GameEnded(); Restart();
        var m = Load<InMenuStory>();
        Assert.Equal("SILVER", m.Progression["level_1"].Str);
        Assert.Equal(new[] { 30, 3 }, new[] { m.MetalAvailable, m.GemsAvailable });
    }

    [Theory]
    [InlineData(74, 75, "GOLD")]
    [InlineData(75, 10, "GOLD")]
    [InlineData(0, 50, "SILVER")]
    [InlineData(0, 0, "INCOMPLETE")]
    public void MedalOnlyImproves(float first, float second, string kept)
    {
        new GameObject("P").AddComponent<SpaceShip>();
        var s = Load<InGameStory>();
        LevelSelector.SelectedLevel = "chapter0";
        MainBase.FinalBaseHealth = first; s.CurrentLevelCompleted();
        MainBase.FinalBaseHealth = second; s.CurrentLevelCompleted();
        Assert.Equal(kept, s.Progression["level_0"].Str);
    }

    [Theory]
    [InlineData("chapter2", true)]
    [InlineData("chapter1", false)]
    [InlineData("nowhere", false)]
    public void BossLevelsComeFromTheStory(string file, bool boss)
    {
        new GameObject("P").AddComponent<SpaceShip>();
        Assert.Equal(boss, Load<InGameStory>().IsBossLevel(file));
    }

    [Theory]
    [InlineData(0, 0), InlineData(1, 5), InlineData(2, 10), InlineData(3, 20)]
    public void MetalForMedal(int medal, int metal) => Assert.Equal(metal, InGameStory.MetalForMedal((LevelSelector.Completion)medal));

    [Fact]
    public void Version1SaveIsMigratedToVersion2()
    {
        PlayerPrefs.SetString("Progression", "{\"metalCollected\":50,\"upgrade_ammo_capacity\":3,\"upgrade_bullet_damage\":2}");
        var p = Load<InMenuStory>().Progression;
        Assert.Equal(new double[] { 2, 10, 0, 5, 5 }, new[] { "version", "gemsCollected", "upgrade_metal_storage", "upgrade_ammo_capacity", "upgrade_bullet_damage" }.Select(k => p[k].Number));
    }

    [Theory]
    [InlineData("{\"gemsCollected\":4}", "gemsCollected", 4)]
    [InlineData("bad", "gemsCollected", 10)]
    [InlineData("{\"metalCollected\":5000}", "upgrade_metal_storage", 5)]
    [InlineData("{\"version\":3,\"upgrade_ammo_capacity\":1}", "upgrade_ammo_capacity", 1)]
    public void MigrationRules(string save, string key, double value)
    {
        PlayerPrefs.SetString("Progression", save);
        Assert.Equal(value, Load<InMenuStory>().Progression[key].Number);
    }

    [Fact]
    public void StatsCountPerGameAndOverallAndSurviveSave()
    {
        var st = Stats.Instance; st.Init();
        // The handler keeps only the last update, so the assert sees the arguments from the second
        // hit of 4 after the reset.
        string seen = null; Stats.StatsUpdatedEvent h = (k, a, b, c, d) => seen = $"{k} {a} {b} {c} {d}";
        st.OnStatsUpdated += h;
        var w = new GameObject("B").AddComponent<MainBase>();
        w.TakeWallDamage(3); st.ResetTempStats(); w.TakeWallDamage(4);
        st.OnStatsUpdated -= h;
        Assert.Equal("TotalWallDamage 3 7 0 4", seen);
        // After Save and Init the overall total of 7 remains while the per-game value is back at
        // 0.
        st.Save(); st.Init();
        Assert.Equal(new[] { 7, 0 }, new[] { st.GetWallDamage(false), st.GetWallDamage() });
    }

    [Fact]
    public void KillCountSumsEveryLevelOfOneTypeOnly()
    {
        var st = Stats.Instance; st.Init();
        // The count for one type adds its kills over levels 0, 1 and 2 to give 3, and the other
        // type's kill stays separate.
        foreach (var lvl in new[] { 0, 1, 2 }) st.AddKill(Enemies.Enemy.EnemiesTypes.SpiderMama, lvl, 1);
        st.AddKill(Enemies.Enemy.EnemiesTypes.SpiderBaby, 1, 1);
        Assert.Equal(3, st.GetKillCount(Enemies.Enemy.EnemiesTypes.SpiderMama));
        Assert.Equal(1, st.GetKillCount(Enemies.Enemy.EnemiesTypes.SpiderBaby));
    }

    [Theory]
    [InlineData("hhmh", 1, 2, 2)]
    [InlineData("hhh|h", 1, 1, 4)]
    [InlineData("hhh|mh", 1, 1, 3)]
    public void HitStreaksAndMaxima(string shots, int streak, int gameMax, int totalMax)
    {
        var s = Stats.Instance; s.Init();
        foreach (var c in shots)
            if (c == 'h') s.AddHit(); else if (c == 'm') s.AddMiss(); else s.ResetTempStats();
        Assert.Equal(new[] { streak, gameMax, totalMax }, new[] { s.GetCurrentStreak(true), s.GetMaxStreak(), s.GetMaxStreak(false) });
    }
}
