/*
 * Exercises the marks system in four areas: the game end handing out obtained marks, each mark's
 * rule over recorded statistics, marks read from the ship's weapons and base health, and the
 * rewards menu. In that menu, grid cells open a description panel that collects metal or gems
 * once. Statistics are fed through Stats.Instance, which the constructor reinitialises so counts
 * never carry over between cases. Menu builds the reward screen by hand and steps the engine once
 * before returning.
 */
using System;
using System.Linq;
using Base;
using Enemies;
using Init.Story;
using Marks;
using Marks.RewardMenu;
using Player;
using Player.BigGuns;
using Player.SpecialAbilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Enemies.Enemy;
using static Player.BulletPool;

public class MarksTests : GameTest
{
	/// <summary>
	/// A special ability whose shot does nothing, so a case can reload and fire it without any
	/// bullets.
	/// </summary>
	class Ability : ASpecialAbility { protected override void Shoot() { } }

	public MarksTests() { Stats.Instance.Init(); }

	/// <summary>
	/// Adds a component of the given type to a new object named after the type; the cast throws if
	/// the type is not a Mark.
	/// </summary>
	static Mark M(Type t) => (Mark)new GameObject(t.Name).AddComponent(t);
	// The engine clicks only interactable buttons.
	static void Click(Selectable b) { if (b.IsInteractable()) ((Button)b).onClick.Invoke(); }
	/// <summary>
	/// The name equals the id, and both rewards default to zero unless given.
	/// </summary>
	static MarkData Data(string id, int metal = 0, int gems = 0) => new MarkData { Id = id, Name = id, MetalRewardValue = metal, GemRewardValue = gems };

	static (RewardsViewFiller, RewardDescriptionPanel) Menu(params MarkData[] marks)
	{
		// The menu story holds the metal, gems and collected progression that the panel reads and
		// changes.
		Make<InMenuStory>();
		// This cell, with its State text as a child, is the RewardViewPrefab the filler makes its
		// per-mark cells from.
		var cell = Make<Button>().gameObject.AddComponent<Reward>();
		cell.State = Make<Text>();
		cell.State.transform.SetParent(cell.transform);
		var p = Make<RewardDescriptionPanel>();
		p.Icon = Make<Image>(); p.LevelIcon = Make<Image>(); p.RewardImage = Make<Image>();
		p.Name = Make<Text>(); p.Description = Make<Text>(); p.Amount = Make<Text>(); p.RewardText = Make<Text>();
		p.RewardAnimator = Make<Animator>(); p.RewardButton = Make<Button>();
		// RewardButton reaches the panel's OnUiClickedCollected only through this listener.
		p.RewardButton.onClick.AddListener(p.OnUiClickedCollected);
		var f = Make<Common.GridLayoutExpender>().gameObject.AddComponent<RewardsViewFiller>();
		f.MarkDataList = marks; f.RewardViewPrefab = cell; f.TopNavigationItem = Make<Button>(); f.DescriptionPanel = p;
		// One step runs the start-up code of the filler and panel, so the grid cells exist before
		// anything reads them.
		Engine.Step();
		return (f, p);
	}

	[Fact]
	public void GameEndDistributesTheObtainedMarks()
	{
		var gen = Make<MarksGenerator>();
		foreach (var t in new[] { typeof(AwayMark), typeof(MingyMark), typeof(JustInTimeMark) })
		{
			var m = M(t);
			m.Data = Data(t.Name);
			m.transform.SetParent(gen.transform);
		}
		// Starts at -1 so the assertion proves the event fired with a count.
		int given = -1;
		MarksGenerator.MarkDistributionEvent h = n => given = n;
		MarksGenerator.OnMarkDistribution += h;
		// Creating the base and the win/loss controller and stepping once drives the game end that
		// distributes the marks.
		Make<MainBase>(); Make<WinOrLossController>();
		Engine.Step();
		// The static handler is removed and the generator disabled before asserting, so neither
		// reaches later cases.
		MarksGenerator.OnMarkDistribution -= h;
		gen.gameObject.SetActive(false);
		Assert.Equal(1, given);
		Assert.Equal(1, Stats.Instance.GetMarksCount("AwayMark", false));
	}

	[Fact]
	public void RewardsMenuShowsAndCollectsAnObtainedMark()
	{
		Stats.Instance.AddMark("a");
		var (f, p) = Menu(Data("a", 30), Data("b"), Data("c"));
		var cells = f.GetComponentsInChildren<Reward>();
		Assert.Equal(new[] { "COLLECT", "LOCKED", "LOCKED" }, cells.Select(c => c.State.text));
		Assert.False(p.gameObject.activeSelf);
		Click(cells[0].GetComponent<Button>());
		Assert.True(p.gameObject.activeSelf);
		Assert.Equal("A", p.Name.text);
		Click(p.RewardButton);
		Assert.Equal(30, InMenuStory.Instance.MetalAvailable);
		Assert.Equal("COLLECTED", cells[0].State.text);
	}

	[Theory]
	[InlineData(typeof(AwayMark), "", true)]
	[InlineData(typeof(AwayMark), "S", false)]
	[InlineData(typeof(MingyMark), "T10", true)]
	[InlineData(typeof(MingyMark), "T9", false)]
	[InlineData(typeof(MingyMark), "T10 R", false)] // past game
	[InlineData(typeof(ExterminatorMark), "E2", true)]
	[InlineData(typeof(ExterminatorMark), "E", false)]
	[InlineData(typeof(SerialKillerMark), "M2", true)]
	[InlineData(typeof(SerialKillerMark), "M", false)]
	[InlineData(typeof(BigGunProMark), "B", true)]
	[InlineData(typeof(BigGunProMark), "A", false)]
	[InlineData(typeof(SAProMark), "A", true)]
	[InlineData(typeof(SAProMark), "B", false)]
	[InlineData(typeof(SpendthriftMark), "Z", true)]
	[InlineData(typeof(SpendthriftMark), "", false)]
	[InlineData(typeof(NoHelpMark), "G2 C", true)]
	[InlineData(typeof(NoHelpMark), "G C", false)]
	[InlineData(typeof(SpecialBulletMark), "c", true)]
	[InlineData(typeof(SpecialBulletMark), "C", false)]
	[InlineData(typeof(FlySwatterMark), "q r", true)]
	[InlineData(typeof(FlySwatterMark), "q j", false)]
	[InlineData(typeof(FlySwatterMark), "", false)]
	[InlineData(typeof(ArachnophobeMark), "k4 p2", true)]
	[InlineData(typeof(ArachnophobeMark), "k4 p", false)]
	[InlineData(typeof(ArachnophobeMark), "k3 p3", false)]
	[InlineData(typeof(GreedyMark), "a10", true)]
	[InlineData(typeof(GreedyMark), "a9", false)]
	[InlineData(typeof(GreedyMark), "a20", false)]
	[InlineData(typeof(SniperMark), "h10 x h", true)]
	[InlineData(typeof(SniperMark), "h9", false)]
	[InlineData(typeof(SniperMark), "h20", false)]
	[InlineData(typeof(ProtectorMark), "d10", true)]
	[InlineData(typeof(ProtectorMark), "d9", false)]
	[InlineData(typeof(ProtectorMark), "d20", false)]
	[InlineData(typeof(ProtectorMark), "d10 w", false)]
	public void StatMarkRules(Type type, string steps, bool obtained)
	{
		var s = Stats.Instance;
		// Each letter maps to one statistic call; 'R' clears the temporary stats, which is why
		// 'T10 R' no longer counts for MingyMark.
		var act = new System.Collections.Generic.Dictionary<char, Action> {
			['S'] = s.AddShot, ['T'] = s.AddTilt, ['R'] = s.ResetTempStats, ['B'] = s.AddBigGunCrateCollected,
			['A'] = s.AddSpecialAbilityCrateCollected, ['Z'] = s.AddZeroAmmo, ['p'] = s.AddSpiderMamaPerfectKill,
			['h'] = s.AddHit, ['x'] = s.AddMiss,
			['E'] = () => s.AddInGameBonus("EXTERMINATION", 1), ['M'] = () => s.AddInGameBonus("MASSACRE", 1),
			['G'] = () => s.AddTruckGenerated(BulletType.Regular),
			['C'] = () => s.AddTruckCollected(BulletType.Regular),
			['c'] = () => s.AddTruckCollected(BulletType.Acid),
			['q'] = () => s.AddKill(EnemiesTypes.Moskito, 0, 1), ['r'] = () => s.AddKill(EnemiesTypes.Moskitor, 0, 1),
			['j'] = () => s.AddKill(EnemiesTypes.Jellyfish, 0, 1),
			['k'] = () => s.AddKill(EnemiesTypes.SpiderMama, 0, 1),
			['d'] = () => s.AddKill(EnemiesTypes.NULL, 0, 1),
			['a'] = () => s.AddAmmoCollected(1), ['w'] = () => s.AddWallDamage(1) };
		// A token's digits repeat its letter, so 'k4 p2' gives four SpiderMama kills and then two
		// perfect kills; a bare letter runs once, and an empty string runs nothing.
		foreach (var t in steps.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			for (int i = t.Length > 1 ? int.Parse(t.Substring(1)) : 1; i > 0; i--)
				act[t[0]]();
		var m = M(type);
		// Thresholds are set before Obtained reads them: 10 to earn and 20 as the next level. So 9
		// fails, 10 passes, and 20 fails again, as the Greedy, Sniper and Protector cases show.
		if (m is GreedyMark g) { g.NbAmmoNeeded = 10; g.NbAmmoForNextLevel = 20; }
		if (m is SniperMark n) { n.ShotsNeeded = 10; n.ShotsForNextLevel = 20; }
		if (m is ProtectorMark o) { o.MinDamageAmount = 10; o.MinDamageAmountNextLevel = 20; }
		// Only Acid trucks count, so the lowercase 'c' case passes and the Regular 'C' case fails.
		if (m is SpecialBulletMark b) b.BulletType = BulletType.Acid;
		Assert.Equal(obtained, m.Obtained());
	}

	[Theory]
	[InlineData(typeof(AlreadyDoneMark), 0, 0, 20f, true)]
	[InlineData(typeof(AlreadyDoneMark), 0, 0, 19f, false)]
	[InlineData(typeof(JustInTimeMark), 0, 0, 24.9f, true)]
	[InlineData(typeof(JustInTimeMark), 0, 0, 25f, false)]
	[InlineData(typeof(BigGunFanMark), 2, 2, 1f, true)]
	[InlineData(typeof(BigGunFanMark), 2, 1, 1f, false)]
	[InlineData(typeof(BigGunFanMark), 0, 0, 1f, false)]
	[InlineData(typeof(BigGunFanMark), 2, 2, 0f, false)]
	[InlineData(typeof(SAFanMark), 2, 2, 1f, true)]
	[InlineData(typeof(SAFanMark), 2, 1, 1f, false)]
	[InlineData(typeof(SAFanMark), 0, 0, 1f, false)]
	[InlineData(typeof(SAFanMark), 2, 2, 0f, false)]
	public void ShipMarkRules(Type type, int max, int fired, float value, bool obtained)
	{
		var r = Make<Player.Recycler.Recycler>();
		// value is both the recycler's starting ammo, out of 20, and the final base health.
		// AlreadyDone passes at 20 but not 19, and JustInTime passes at 24.9 but not 25.
		r.AmmoCapacity = 20; r.InitialAmmo = (int)value; r.Reset();
		MainBase.FinalBaseHealth = value;
		var ship = Make<SpaceShip>(); ship.BulletPool = Pool(max);
		var gun = Make<VulcainGun>();
		var ab = gun.gameObject.AddComponent<Ability>();
		gun.transform.SetParent(ship.transform);
		// With value 0 the big gun's type is NONE and the ability is never set to BLAST, which the
		// 0f fan cases expect to fail.
		if (value > 0) ab.Type = ASpecialAbility.SpecialAbilities.BLAST; else gun.Type = ABigGun.BigGunType.NONE;
		gun.MaxRounds = ab.MaxRounds = max; gun.Reload(max); ab.Reload(max);
		// The fan marks need every round fired: max 2 with 2 shots passes, while 1 shot or a
		// 0-round weapon fails.
		for (int i = 0; i < fired; i++) { gun.Fire(); ab.Fire(); }
		ship.EquipWeapons(ABigGun.BigGunType.VULCAIN_GUN, ASpecialAbility.SpecialAbilities.BLAST);
		Assert.Equal(obtained, M(type).Obtained());
	}

	[Fact]
	public void GridCellsAreChainedAndTheFirstRowLeadsUp()
	{
		var (f, _) = Menu(Data("a"), Data("b"), Data("c"));
		var b = f.GetComponentsInChildren<Button>();
		var top = f.TopNavigationItem;
		Assert.Equal(b[0], top.navigation.selectOnDown);
		// Cells 0 and 1 form the first row and lead up to the top item, which leads down to cell
		// 0; cell 2 starts a second row, yet its up link stays empty.
		Assert.Equal(new Selectable[] { top, top, null }, b.Select(x => x.navigation.selectOnUp));
		// Left and right links follow list order across the row break, so cell 1's right is cell
		// 2.
		Assert.Equal(new Selectable[] { null, b[0], b[1] }, b.Select(x => x.navigation.selectOnLeft));
		Assert.Equal(new Selectable[] { b[1], b[2], null }, b.Select(x => x.navigation.selectOnRight));
	}

	[Theory]
	[InlineData(false, false, 30, "LOCKED", "+30")]
	[InlineData(true, false, 0, "COLLECT", "+5")]
	[InlineData(true, true, 0, "COLLECTED", "+5")]
	public void PanelShowsTheRewardState(bool obtained, bool collected, int metal, string text, string amount)
	{
		if (obtained) Stats.Instance.AddMark("m");
		// A mark gives either metal or, when metal is 0, five gems; Amount shows the one that
		// applies with a '+', for example metal 30 gives '+30'.
		var (f, p) = Menu(Data("m", metal, metal > 0 ? 0 : 5));
		// Adding the id to Progression after the menu is built makes the mark count as collected
		// when the cell is clicked.
		if (collected) InMenuStory.Instance.Progression.Add("m", 1);
		Click(f.GetComponentInChildren<Button>());
		Assert.Equal(text, p.RewardText.text);
		Assert.Equal(amount, p.Amount.text);
		// Only the COLLECT state makes the button interactable and sets the animator's Ready flag.
		bool ready = text == "COLLECT";
		Assert.Equal(ready, p.RewardButton.interactable);
		Assert.Equal(ready, p.RewardAnimator.GetBool("Ready"));
	}

	[Fact]
	public void RewardIsCollectedOnceAndKeptInTheSave()
	{
		Stats.Instance.AddMark("g");
		var (f, p) = Menu(Data("g", 0, 5));
		// The expected balance allows for one collect of 5 gems; the second click on RewardButton
		// must add nothing.
		int gems = InMenuStory.Instance.GemsAvailable + 5;
		Click(f.GetComponentInChildren<Button>());
		Click(p.RewardButton);
		Click(p.RewardButton);
		Assert.Equal(gems, InMenuStory.Instance.GemsAvailable);
		// The menu is rebuilt after a reset, so the COLLECTED state and the gem total can only
		// come from saved data.
		Engine.Reset();
		(f, p) = Menu(Data("g", 0, 5));
		Click(f.GetComponentInChildren<Button>());
		Assert.Equal("COLLECTED", p.RewardText.text);
		Assert.Equal(gems, InMenuStory.Instance.GemsAvailable);
	}
}
