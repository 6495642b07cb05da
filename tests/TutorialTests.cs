/*
 * Checks the tutorial machinery: steps that show text and hand over to the next step, waits that
 * send StepInVerified and StepOutVerified, requires that gate entry, and work steps that change
 * the game on entry. The constructor builds a recycler with 2 rounds, a ship with a reload zone,
 * and one dialog Text that every step writes into. Log records both the messages an object
 * receives and its WorkStep calls, so the order of letters shows the sequence. Connect sends the
 * reload-zone trigger to the ship, and Arm equips a Vulcain gun and a minimal ability.
 */
using System.Reflection;
using Base;
using Boss;
using Enemies;
using Init.Story;
using Player;
using Player.BigGuns;
using Player.SpecialAbilities;
using Player.SpecialDrops;
using Scraps;
using UI.MainMenu;
using UI.Tutorial;
using UI.Tutorial.Level0_specifics;
using UI.Tutorial.game_specifics;
using UI.Tutorial.game_specifics.Require;
using UI.Tutorial.game_specifics.Wait;
using UI.Tutorial.game_specifics.Work;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Recycler = Player.Recycler.Recycler;
using WT = UI.Tutorial.game_specifics.Wait.WaitForWeaponFired.WaitType;

public class TutorialTests : GameTest
{
	// Logs messages (i, o) and work (I, O) it receives.
	public class Log : WorkStep
	{
		public string L = "";
		void StepInVerified() => L += "i";
		void StepOutVerified() => L += "o";
		public override void WorkStepIn() => L += "I";
		public override void WorkStepOut() => L += "O";
	}
	/// <summary>
	/// Shoot does nothing, so firing only changes the weapon's state.
	/// </summary>
	public class Ab : ASpecialAbility { protected override void Shoot() { } }

	SpaceShip ship; Recycler rec; Collider2D zone; Text d;

	public TutorialTests()
	{
		AGarbage.AllGarbages.Clear();
		// The static StoryLoaded event is cleared by reflection, so handlers from stories in
		// earlier tests can't run here.
		typeof(Story).GetField("StoryLoaded", (BindingFlags)40).SetValue(null, null);
		rec = new GameObject("rec").AddComponent<Recycler>();
		rec.CurrentReloadLabel = new GameObject("l", typeof(Animator)).AddComponent<Text>();
		// Two starting rounds make three shots run the magazine dry.
		rec.AmmoCapacity = 20; rec.InitialAmmo = 2;
		rec.GunFlareSprite = rec.gameObject.AddComponent<SpriteRenderer>();
		ship = new GameObject("ship").AddComponent<SpaceShip>();
		zone = (ship.ReloadZone = new GameObject("z", typeof(BoxCollider2D))).GetComponent<Collider2D>();
		d = new GameObject("d").AddComponent<Text>();
	}

	void Connect() => ship.SendMessage("OnTriggerEnter2D", zone);
	static T Add<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();
	static Log L0() => new GameObject("w").AddComponent<Log>();

	TutorialStep Step(string t, bool on = true)
	{
		// Later steps start inactive. The shared dialog d shows the text of whichever step last
		// entered.
		var g = new GameObject(t); g.SetActive(on);
		var s = g.AddComponent<TutorialStep>(); s.TextToSay = t; s.Dialog = d;
		return s;
	}

	/// <summary>
	/// The object stays inactive until MaxRounds is set, so the weapon's startup sees 3 rounds.
	/// </summary>
	T W<T>() where T : ARoundsWeapon
	{
		var g = new GameObject("w"); g.SetActive(false); g.transform.parent = ship.transform;
		var w = g.AddComponent<T>(); w.MaxRounds = 3; g.SetActive(true);
		return w;
	}

	ARoundsWeapon[] Arm(bool gun, bool ab)
	{
		var g = W<VulcainGun>(); var a = W<Ab>(); ship.BulletPool = Pool(1);
		a.Type = ASpecialAbility.SpecialAbilities.BLAST;
		// Passing 0 leaves that slot without a weapon.
		ship.EquipWeapons(gun ? g.Type : 0, ab ? a.Type : 0);
		return new ARoundsWeapon[] { g, a };
	}

	[Fact]
	public void StepsRunInTurnAsTheirWaitsReport()
	{
		var a = Step("a"); var b = Step("b", false); var c = Step("c", false);
		a.NextStep = b; b.NextStep = c;
		var w = Add<WaitTime>(a); w.TimeToWait = 1; w.SendStepInVerified = w.SendStepOutVerified = true;
		var t = new GameObject("t"); t.SetActive(false);
		Add<ActivateObject>(a).Target = t;
		Add<WaitForDisconnected>(b).SendStepIn = true;
		Add<WaitForConnectToBase>(b); Add<RequireDisconnected>(b);
		Engine.Run(70);
		Assert.True(t.activeSelf); Assert.Equal("a", d.text); Assert.False(b.gameObject.activeSelf);
		Engine.Run(60);
		Assert.False(a.gameObject.activeSelf); Assert.Equal("b", d.text);
		Connect(); Engine.Step();
		Assert.False(b.gameObject.activeSelf); Assert.True(c.gameObject.activeSelf);
	}

	[Fact]
	public void StepGoesOutOnlyAfterInAndWorksOnce()
	{
		var s = Step("s"); var n = Step("n", false); s.NextStep = n;
		var l = Add<Log>(s);
		// The first "o" arrives before the step is in, so only Log records it. The first "i" runs
		// WorkStepIn once (I) and the second does not. The final "o" runs WorkStepOut (O) and
		// activates the next step.
		foreach (var m in "oiio") s.SendMessage(m == 'i' ? "StepInVerified" : "StepOutVerified");
		Assert.Equal("oIiiOo", l.L);
		Assert.True(n.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(typeof(RequireBigGun), true, false, false, true)]
	[InlineData(typeof(RequireBigGun), false, true, false, false)]
	[InlineData(typeof(RequireBigGun), true, false, true, false)]
	[InlineData(typeof(RequireSpecialAbility), false, true, false, true)]
	[InlineData(typeof(RequireSpecialAbility), true, false, false, false)]
	public void StepGoesInOnlyWhenEveryRequireIsMet(System.Type req, bool gun, bool ab, bool connected, bool met)
	{
		Arm(gun, ab);
		if (connected) Connect();
		var s = Step("s"); s.gameObject.AddComponent(req); Add<RequireDisconnected>(s);
		s.SendMessage("StepInVerified");
		Assert.Equal(met, d.text == "s");
	}

	[Theory]
	[InlineData(true, false, "i")]
	[InlineData(false, true, "o")]
	[InlineData(true, true, "io")]
	public void WaitTimeSendsWhatItsFlagsAskAfterItsTime(bool sin, bool sout, string log)
	{
		var l = L0(); var w = Add<WaitTime>(l);
		w.TimeToWait = 1; w.SendStepInVerified = sin; w.SendStepOutVerified = sout;
		// The wait counts from WorkStepIn, not from creation, so nothing is logged 55 frames
		// before it. The in message comes by 10 frames after it and the out message by 65 frames
		// after it.
		Engine.Run(55); w.WorkStepIn();
		Assert.Equal("", l.L);
		Engine.Run(10); Assert.Equal(sin ? "i" : "", l.L);
		Engine.Run(55); Assert.Equal(log, l.L);
	}

	[Theory]
	[InlineData(false, true, false, "ii")]
	[InlineData(false, true, true, "ioio")]
	[InlineData(false, false, false, "")]
	[InlineData(true, true, true, "oo")]
	public void ConnectionWaitsSendEachFrameOnTheirState(bool connected, bool sin, bool sout, string log)
	{
		var l = L0(); var w = Add<WaitForDisconnected>(l); Add<WaitForConnectToBase>(l);
		w.SendStepIn = sin; w.SendStepOut = sout;
		if (connected) Connect();
		Engine.Run(2);
		Assert.Equal(log, l.L);
	}

	[Theory]
	[InlineData(false, "oii")]
	[InlineData(true, "oi")]
	public void RecyclerEventsReportTheStep(bool garbage, string log)
	{
		var l = L0(); Add<WaitForScrapsRecycled>(l); Add<WaitForTruckCatch>(l); Add<EmptyAmmoOneTime>(l);
		if (garbage) new GameObject("g").AddComponent<MetalGarbage>();
		Engine.Run(3);
		rec.Reload(1);
		Assert.Equal("o", l.L);
		rec.Recycle(new GameObject("c").AddComponent<BulletCrate>());
		rec.Shoot(); rec.Shoot(); rec.Shoot();
		Assert.Equal(log, l.L);
	}

	[Theory]
	[InlineData(WT.BigGun, 0, "o")]
	[InlineData(WT.SpecAb, 0, "")]
	[InlineData(WT.SpecAb, 1, "o")]
	public void WeaponWaitReportsOnceTwoSecondsAfterItsWeaponFires(WT t, int fired, string log)
	{
		var w = Arm(true, true);
		var l = L0(); Add<WaitForWeaponFired>(l).WaitFor = t;
		Engine.Run(5); w[fired].Fire();
		Engine.Run(110); Assert.Equal("", l.L);
		Engine.Run(200); Assert.Equal(log, l.L);
	}

	[Theory]
	[InlineData("chapter2", "Laser", 0, false, 1, 5, "IiOo", "NLaser")]
	[InlineData("chapter2", "Tesla", 2, true, 1, 5, "IiOo", "UTesla +2")]
	[InlineData("chapter2", "Tesla", 0, false, 0, 0, "", "x")]
	[InlineData("chapter2", "Laser", 0, true, 0, 0, "", "x")]
	[InlineData("chapter0", "Laser", 0, false, 0, 5, "", "x")]
	public void BossWaitEndsAtOnceOrWhenTheGarbageIsGone(string level, string weapon, int upg, bool need, int waiting, float regen, string log, string next)
	{
		LevelSelector.SelectedLevel = level;
		var sp = new GameObject("sp").AddComponent<YAMGEnemiesSpawn>();
		var b = new GameObject("b").AddComponent<MainBase>(); b.RegenOverTime = 5;
		var s = Step("s"); var n = Step("x", false); s.NextStep = n;
		var l = Add<Log>(s); var w = Add<WaitForBossGarbageRecycled>(s);
		w.FormatIfUnlockedWeapon = "N{0}"; w.FormatIfUpgradedWeapon = "U{0}"; w.NeedBigGun = need;
		new GameObject("st").AddComponent<InGameStory>();
		var g = new GameObject("g").AddComponent<BossGarbage>(); g.WeaponName = weapon; g.UpgradeLevel = upg;
		Engine.Run(2);
		Assert.Equal(waiting, sp.NbEnemiesWaitingToSpawn); Assert.Equal(regen, b.RegenOverTime);
		Object.Destroy(g.gameObject); Engine.Run(2);
		Assert.Equal(log, l.L); Assert.Equal(next, n.TextToSay);
	}

	[Theory]
	[InlineData(true, CheatSpawners.CheatType.Cheat, true, 2)]
	[InlineData(false, CheatSpawners.CheatType.Uncheat, false, 0)]
	[InlineData(true, CheatSpawners.CheatType.None, false, 1)]
	public void WorkStepsDoTheirWorkOnStepIn(bool vac, CheatSpawners.CheatType how, bool spawns, int waiting)
	{
		var rg = new GameObject("rg").AddComponent<RotatingGravity>(); rg.enabled = !vac;
		var sp = new GameObject("sp").AddComponent<YAMGEnemiesSpawn>(); sp.EnemyWaitingToSpawn();
		if (spawns) sp.RequestSpawnStop();
		var st = new GameObject("st").AddComponent<Story>(); st.ReadStoryFile();
		var s = Step("s");
		if (vac) Add<ActivateVacuumer>(s); else Add<DeactivateVacuumer>(s);
		Add<CheatSpawners>(s).How = how; Add<StartOrStopSpawners>(s).StartSpawns = spawns;
		var e = Add<OverrideEGP>(s); e.RetryButton = new GameObject("r"); e.BackButton = new GameObject("b");
		Add<GiveMetal>(s).HowMuch = 7;
		s.SendMessage("StepInVerified");
		Assert.Equal(vac, rg.enabled); Assert.Equal(waiting, sp.NbEnemiesWaitingToSpawn); Assert.Equal(spawns, sp.IsSpawning);
		Assert.False(e.RetryButton.activeSelf || e.BackButton.activeSelf);
		Assert.True(UI.Navigation.LoadWeaponsOnMenuLoad);
		st.ReadStoryFile(); Assert.Equal(7, st.MetalAvailable);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StartTimeStepsShowOrHideTheBase(bool animate)
	{
		var b = new GameObject("base"); b.SetActive(!animate);
		Connect(); zone.gameObject.SetActive(!animate);
		var c = new RuntimeAnimatorController();
		var o = new GameObject("o"); o.AddComponent<SetInfiniteAmmo>();
		if (animate) { var a = o.AddComponent<AnimateBase>(); a.Base = b; a.BaseAnimator = c; }
		else o.AddComponent<RecyclingOneTime>().Base = b;
		Engine.Step();
		Assert.Equal(animate, b.activeSelf); Assert.Equal(animate, zone.gameObject.activeSelf);
		Assert.Equal(animate, ship.IsConnected);
		if (animate) Assert.Same(c, b.GetComponent<Animator>().runtimeAnimatorController);
		rec.Shoot(); Assert.Equal(2, rec.Ammo);
	}
}
