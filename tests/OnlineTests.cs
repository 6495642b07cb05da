/*
 * Tests in-app purchase labels and callbacks, achievements and leaderboards, and social sign-in.
 * Results are read back from PlayGamesPlatform's Progress and Scores maps or from console output.
 * Each case starts signed out with sound on. Shop starts a menu story, then builds a gems price
 * with its value label and a premium recycler price under one root, adds the store products and
 * finally the callback handler. Achievement listeners are static, so Dispose destroys every
 * GameAchievements object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enemies;
using GooglePlayGames;
using IAP;
using Init.Story;
using OnlineServices;
using Player.SpecialAbilities.NapalmShot;
using Sdkbox;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : GameTest, IDisposable
{
    /// <summary>
    /// Set by Shop so a case can read the labels it built.
    /// </summary>
    IAPPriceDisplay _gem, _rec;
    IAPGemValue _gemValue;

    /// <summary>
    /// Sign-in and Social.Active are static, so clearing them gives each case a signed-out start.
    /// </summary>
    public OnlineTests() { PlayGamesPlatform.Activate().SignOut(); Social.Active = null; AudioController.MuteSound(false); }

    // Static game events must not keep this test's listeners.
    public void Dispose() { foreach (var g in UnityEngine.Object.FindObjectsOfType<GameAchievements>()) UnityEngine.Object.DestroyImmediate(g); }

    static PlayGamesPlatform Gpg => PlayGamesPlatform.Activate();
    static Product P(string n, string p = null) => new Product { name = n, price = p };
    static Text T() => new GameObject("t").AddComponent<Text>();

    /// <summary>
    /// Captures what a prints to the console, restoring the previous writer even if a throws.
    /// </summary>
    static string Out(Action a)
    {
        var o = Console.Out; var w = new StringWriter(); Console.SetOut(w);
        try { a(); } finally { Console.SetOut(o); }
        return w.ToString();
    }

    static IAPPriceDisplay Price(GameObject root, string name)
    {
        var go = new GameObject(name); go.transform.SetParent(root.transform);
        // The label starts as '?' so a case can tell whether a price or state was written over it.
        var d = go.AddComponent<IAPPriceDisplay>(); d.IapName = name; d.PriceDisplay = T(); d.PriceDisplay.text = "?";
        return d;
    }

    IAPCallbackHandler Shop(params Product[] store)
    {
        // The story is stepped before the shop exists, so Story.Instance is available when the
        // shop components start.
        new GameObject("S").AddComponent<InMenuStory>(); Engine.Step();
        var root = new GameObject("Shop");
        _gem = Price(root, "gems10");
        _gemValue = _gem.gameObject.AddComponent<IAPGemValue>(); _gemValue.IapName = "gems10"; _gemValue.NbGems = 10; _gemValue.TextAmount = T();
        _rec = Price(root, "recycler"); _rec.gameObject.AddComponent<IAPPremiumRecycler>().IapName = "recycler";
        root.AddComponent<Sdkbox.IAP>().Products = store;
        // The handler is added last, after the products, and the step is when the price labels get
        // filled.
        var h = root.AddComponent<IAPCallbackHandler>(); Engine.Step();
        return h;
    }

    /// <summary>
    /// Creating SocialServices and stepping once signs in, unless AutoLogin is off.
    /// </summary>
    static void SignIn() { new GameObject("So").AddComponent<SocialServices>(); Engine.Step(); }

    static SocialLogin Menu()
    {
        // Kept inactive while its texts are set, so the login menu's start-up code finds them.
        var go = new GameObject("M"); go.SetActive(false);
        var l = go.AddComponent<SocialLogin>(); l.LoginText = T(); l.AutoLogText = T(); go.SetActive(true);
        return l;
    }

    static AchievementsConnection Ach(string id)
    {
        var c = new GameObject("A").AddComponent<AchievementsConnection>();
        // Android ids carry the given suffix, so each case reads its own keys, such as
        // 'SpiderSquasherJ'.
        c.AchievementIds = new[] { Achievements.Names.SpiderSquasher, Achievements.Names.Marksman }.Select(n => new AchievementsConnection.AchievementId { Name = n, AndroidId = n + id }).ToArray();
        c.gameObject.AddComponent<GameAchievements>(); Engine.Step();
        return c;
    }

    [Fact]
    public void RefreshFillsPricesAndCachesThemForNextStart()
    {
        Shop(P("gems10", "0,99 €"), P("recycler", "2,99 €"));
        Assert.Equal(new[] { "0,99 €", "2,99 €" }, new[] { _gem.PriceDisplay.text, _rec.PriceDisplay.text });
        // The store is empty after the reset, so the gem label's '0,99 €' must come from the saved
        // prices.
        Engine.Reset(); Shop();
        Assert.Equal("0,99 €", _gem.PriceDisplay.text);
    }

    [Theory, InlineData("recycler", true), InlineData("gems10", false)]
    public void RestoreGrantsOnlyThePremiumRecycler(string name, bool granted)
    {
        var h = Shop(); var gems = Story.Instance.GemsAvailable;
        // Restoring grants only the recycler and never gems, and the recycler label then shows
        // 'Installed'.
        h.OnRestored(P(name)); Engine.Step();
        Assert.Equal(granted, Story.Instance.HasPremiumRecycler);
        Assert.Equal(gems, Story.Instance.GemsAvailable);
        Assert.Equal(granted ? "Installed" : "?", _rec.PriceDisplay.text);
    }

    [Fact]
    public void PurchaseThroughStoreStandInLeavesBalancesUnchanged()
    {
        var h = Shop(); Story.Instance.GemsAvailable = 5; var sounds = AudioController.Played.Count;
        var buy = h.gameObject.AddComponent<IAPPurchase>(); buy.IapSdk = h.GetComponent<Sdkbox.IAP>();
        // Purchase goes through the store component only; balances and the sound count stay
        // unchanged, unlike the success callback.
        foreach (var n in new[] { "gems10", "recycler" }) { buy.IapName = n; buy.Purchase(); }
        Engine.Step();
        Assert.Equal(5, Story.Instance.GemsAvailable); Assert.False(Story.Instance.HasPremiumRecycler);
        Assert.Equal(sounds, AudioController.Played.Count);
    }

    [Theory, InlineData("gems10", 10, true), InlineData("recycler", 0, false), InlineData("other", 0, true)]
    public void PurchaseSuccessGrantsPlaysAndSaves(string name, int gems, bool buttonOn)
    {
        var h = Shop(); var before = Story.Instance.GemsAvailable; var sounds = AudioController.Played.Count;
        // Example: 'gems10' adds 10 gems and keeps the recycler button enabled, 'recycler'
        // disables it and shows 'Installed', and an unknown name grants nothing; each plays one
        // sound.
        h.OnPurchaseSuccessful(P(name)); Engine.Step();
        Assert.Equal(sounds + 1, AudioController.Played.Count);
        Assert.Equal(buttonOn, _rec.GetComponent<Button>().enabled);
        Assert.Equal(buttonOn ? "?" : "Installed", _rec.PriceDisplay.text);
        // Rebuilding after a reset shows whether the grant was saved.
        Engine.Reset(); Shop();
        Assert.Equal(before + gems, Story.Instance.GemsAvailable);
        Assert.Equal(!buttonOn, Story.Instance.HasPremiumRecycler);
    }

    [Fact]
    public void ValueLabelsShowAndIosRestoreAsksTheStore()
    {
        var h = Shop();
        var m = new GameObject("m").AddComponent<IAPMetalValue>(); m.NbMetal = 500; m.TextAmount = T();
        var r = new GameObject("r").AddComponent<IAPRestoreIOS>(); r._iap = h.GetComponent<Sdkbox.IAP>();
        // The restore object hides itself on start, so it is shown again before ClickToRestore is
        // sent by name.
        Engine.Step(); r.gameObject.SetActive(true);
        Assert.Equal(new[] { "10", "500" }, new[] { _gemValue.TextAmount.text, m.TextAmount.text });
        Assert.Contains("Everything restored: True", Out(() => r.gameObject.SendMessage("ClickToRestore")));
    }

    [Fact]
    public void IconShowsAndroidAndRestoreButtonStartsHidden()
    {
        var icon = new GameObject("I").AddComponent<AndroidIPhoneIcon>(); icon.AndroidSprite = new Sprite(); icon.IphoneSprite = new Sprite();
        var r = new GameObject("R").AddComponent<IAPRestoreIOS>(); Engine.Step();
        Assert.Same(icon.AndroidSprite, icon.GetComponent<Image>().sprite);
        Assert.False(r.gameObject.activeSelf);
    }

    [Fact]
    public void GameEventReachesAchievementsAndShowButton()
    {
        SignIn(); var c = Ach("J");
        // Thirty SpiderBabies in one napalm cloud complete SpiderSquasher at 100 percent.
        NapalmCloud.OnNapalmCloudEnded(new Dictionary<Enemy.EnemiesTypes, int> { { Enemy.EnemiesTypes.SpiderBaby, 30 } });
        Assert.Equal(100, Gpg.Progress["SpiderSquasherJ"]);
        Assert.Contains("SpiderSquasherJ: 100%", Out(c.ShowAchievementsUI));
    }

    [Theory, InlineData(Enemy.EnemiesTypes.SpiderBaby, 29), InlineData(Enemy.EnemiesTypes.SpiderMama, 30)]
    public void NapalmAchievementNeedsThirtySpiderBabies(Enemy.EnemiesTypes type, int n)
    {
        // A suffix per case keeps the keys apart; 29 babies or 30 of another type report nothing.
        SignIn(); var id = "" + type + n; Ach(id);
        NapalmCloud.OnNapalmCloudEnded(new Dictionary<Enemy.EnemiesTypes, int> { { type, n } });
        Assert.False(Gpg.Progress.ContainsKey("SpiderSquasher" + id));
    }

    [Fact]
    public void BatchKeepsHighestProgressUntilTheTick()
    {
        SignIn(); Ach("B");
        // The batch keeps the highest value, 40, and sends nothing within 30 frames but has sent
        // it by 70.
        foreach (var p in new[] { 25, 40, 30 }) AchievementsConnection.AddToBatchReport(Achievements.Names.Marksman, p);
        Engine.Run(30); Assert.False(Gpg.Progress.ContainsKey("MarksmanB"));
        Engine.Run(40); Assert.Equal(40, Gpg.Progress["MarksmanB"]);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void ScoresPostedOnlyWhenSignedIn(bool signedIn)
    {
        if (signedIn) SignIn();
        // Fresh statistics; resetting the temporary stats between the metal adds splits them into
        // two games of 30 and 20.
        var s = Stats.Instance; s.Statistics = new Boomlagoon.JSON.JSONObject(); s.ResetTempStats();
        s.AddMetal(30); s.ResetTempStats(); s.AddMetal(20); s.AddKill(Enemy.EnemiesTypes.SpiderBaby, 0, 1);
        var c = new GameObject("L").AddComponent<LeaderboardsConnection>(); var p = "L" + signedIn;
        c.LeaderboardIds = Enumerable.Range(0, 3).Select(i => new LeaderboardsConnection.LeaderboardId { Name = (Leaderboards.Names)i, AndroidId = p + i }).ToArray();
        c.gameObject.AddComponent<Leaderboards>(); Engine.Step();
        // Sorted by id, board 0 gets 1, board 1 gets 50 (30 plus 20) and board 2 gets 20, the last
        // game's metal; when signed out nothing is posted.
        Assert.Equal(signedIn ? new long[] { 1, 50, 20 } : new long[0], Gpg.Scores.Where(k => k.Key.StartsWith(p)).OrderBy(k => k.Key).Select(k => k.Value));
        if (signedIn) Assert.Contains(p + "2: 20", Out(c.ShowLeaderboardUI));
    }

    [Fact]
    public void LoginButtonsSignOutAndInAndSwitchAutoLogin()
    {
        SignIn(); var l = Menu();
        // Each log button click flips the sign-in state and its label.
        l.OnLogButtonClick(); Assert.False(SocialServices.IsInitialized()); Assert.Equal("LOGIN", l.LoginText.text);
        l.OnLogButtonClick(); Assert.True(SocialServices.IsInitialized()); Assert.Equal("LOGOUT", l.LoginText.text);
        // The auto login button switches AutoLogin and rewrites its label.
        l.OnAutoLogButtonClick(); Assert.False(SocialServices.AutoLogin); Assert.Equal("AUTO LOGIN: OFF", l.AutoLogText.text);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void AutoSignInFollowsSettingAndMenuShowsState(bool auto)
    {
        // AutoLogin is set before SignIn runs; when it is off the player stays signed out and the
        // menu shows LOGIN.
        SocialServices.AutoLogin = auto; SignIn(); var l = Menu();
        Assert.Equal(auto, SocialServices.IsInitialized());
        Assert.Equal(new[] { auto ? "LOGOUT" : "LOGIN", "AUTO LOGIN: " + (auto ? "ON" : "OFF") }, new[] { l.LoginText.text, l.AutoLogText.text });
    }
}
