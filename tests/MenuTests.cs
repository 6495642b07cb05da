/*
 * Covers the main menu and its helpers: Escape handling in MenuSelector, one-shot start flags,
 * panel slide timing and level gating. It also covers store links, sound and imitated toggles,
 * wall selection, the completion gauge, narration images, target-based tint and image rows. Menu
 * builds the selector on an inactive object so every field is set before it wakes, and then steps
 * once. Each case then moves time with Engine.Step or Engine.Run.
 */
using System.Linq;
using Init;
using Init.Story;
using UI;
using UI.GunFactory;
using UI.MainMenu;
using UI.MainMenu.Settings.ReviewBox;
using UI.Narration;
using UI.Tutorial;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Navigation = UI.Navigation;
using TG = Init.GameMode.TargetGroups;
using Tr = UnityEngine.UI.Selectable.Transition;
using V = Init.GameMode.Versions;
using Dir = UI.MainMenu.MenuSimplePositioner.MoveDirection;

public class MenuTests : GameTest
{
	/// <summary>
	/// The mute state is static, so each case starts with sound on.
	/// </summary>
	public MenuTests() { AudioController.MuteSound(false); }

	static GameObject Selected => EventSystem.current.currentSelectedGameObject;
	static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// Builds a panel that slides against an 800 by 600 canvas in half a second, in the given
	/// direction.
	/// </summary>
	static MenuSimplePositioner Panel(Dir d = Dir.Down)
	{
		var c = Make<RectTransform>("c");
		c.sizeDelta = new Vector2(800, 600);
		var p = new GameObject("p", typeof(RectTransform)).AddComponent<MenuSimplePositioner>();
		p.MenuCanvasTransform = c; p.AnimTime = 0.5f; p.MoveAnimation = d;
		return p;
	}

	// Panels first: their Start must run before the menu's (ShowNow).
	static MenuSelector Menu(bool gunFactory, bool weapons)
	{
		var r = Panel(); var gf = Panel();
		var g = new GameObject("menu"); g.SetActive(false);
		var m = g.AddComponent<MenuSelector>();
		// The mask starts disabled so the assertion after activation proves the menu turns it on
		// when enabled.
		m.UiMask = g.AddComponent<RectMask2D>(); m.UiMask.enabled = false;
		m.Rewards = r; m.GunFactory = gf;
		var f = m.GunFacMenu = Make<GunFactoryMenu>();
		f.UpgradesPanel = new GameObject("up"); f.WeaponsPanel = new GameObject("wp");
		m.ConfirmBox = Make<ConfirmBox>("box"); m.ConfirmBox.Question = Make<Text>();
		m.ConfirmBox.gameObject.SetActive(false);
		m.Navigation = Make<Navigation>();
		m.GunFacDefaultNavigationItem = new GameObject("gf"); m.MainMenuDefaultNavigationItem = new GameObject("mm");
		// Static one-shot flags that the menu consumes at start; the cases check they are cleared
		// afterwards.
		Navigation.LoadGunFactoryOnMenuLoad = gunFactory; Navigation.LoadWeaponsOnMenuLoad = weapons;
		g.SetActive(true);
		Assert.True(m.UiMask.enabled);
		Engine.Step();
		return m;
	}

	static void Mode(System.Action<GameMode> set)
	{
		var g = new GameObject("mode"); g.SetActive(false);
		set(g.AddComponent<GameMode>()); g.SetActive(true);
	}

	static void Escape() { Input.Press(KeyCode.Escape); Engine.Step(); }

	[Fact]
	public void EscapeClosesPanelThenAsksQuit()
	{
		var m = Menu(false, false);
		m.ShowGunFactory();
		Assert.True(m.GunFactory.IsVisible);
		// The first Escape hides the open panel and returns selection to the main menu's default
		// item; the second opens the quit box, and the third closes it.
		Escape();
		Assert.False(m.GunFactory.IsVisible);
		Assert.Equal("mm", Selected.name);
		Escape();
		Assert.True(m.ConfirmBox.gameObject.activeSelf);
		Assert.NotEmpty(m.ConfirmBox.Question.text);
		Escape();
		Assert.False(m.ConfirmBox.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(false, false, false, "mm", true, true, 0)]
	[InlineData(false, true, false, "mm", true, true, 1)]
	[InlineData(true, false, true, "gf", true, false, 0)]
	[InlineData(true, true, true, "gf", false, true, 0)]
	public void MenuStartFollowsReadOnceFlags(bool gf, bool w, bool visible, string sel, bool up, bool wp, int wLeft)
	{
		// Example: the weapons flag alone leaves the factory hidden and selection on 'mm', and
		// stores 1 under N_Weapons. Both flags open the factory on the weapons panel with the
		// upgrades panel hidden.
		var m = Menu(gf, w);
		Assert.Equal(visible, m.GunFactory.IsVisible);
		Assert.Equal(sel, Selected.name);
		Assert.Equal(up, m.GunFacMenu.UpgradesPanel.activeSelf);
		Assert.Equal(wp, m.GunFacMenu.WeaponsPanel.activeSelf);
		Assert.Equal(wLeft, PlayerPrefs.GetInt(Navigation.N_Weapons));
		Assert.False(Navigation.LoadGunFactoryOnMenuLoad);
		// The menu music starts whatever the flags are.
		Assert.Equal("Menu", AudioController.Played.Last());
	}

	[Theory]
	[InlineData(Dir.Down, 0, 600)]
	[InlineData(Dir.Up, 0, -600)]
	[InlineData(Dir.Left, 800, 0)]
	[InlineData(Dir.Right, -800, 0)]
	public void PanelSlidesInAnimTime(Dir d, float x, float y)
	{
		var p = Panel(d);
		var rt = (RectTransform)p.transform;
		int seen = 0; p.Visible += () => seen++;
		p.Hide();
		// Fifteen frames are half of the 0.5 s slide, so the offset sits midway, for example (0,
		// 300) of the (0, 600) end point for Down.
		Engine.Run(15);
		Assert.Equal(0, Vector2.Distance(new Vector2(x, y) / 2, rt.offsetMin), 2);
		Engine.Run(15);
		Assert.Equal(new Vector2(x, y), rt.offsetMax);
		// Show brings the offsets back to zero within the same 30 frames.
		p.Show();
		Engine.Run(30);
		Assert.Equal(0, rt.offsetMin.magnitude, 3);
		Assert.Equal(2, seen);
	}

	[Theory]
	[InlineData("level_0", "level_0", true)]
	[InlineData("level_0", "level_0,level_1", false)]
	[InlineData("", "level_0", false)]
	[InlineData("", "", true)]
	public void RequireLevelsHidesUntilAllDone(string done, string req, bool shown)
	{
		// Progression is saved as JSON mapping a level id to a medal; an empty done writes
		// nothing.
		if (done != "") PlayerPrefs.SetString(Story.ProgressionKey, "{\"" + done + "\":\"GOLD\"}");
		var r = Make<RequireLevelsCompleted>();
		// Empty entries are dropped, so an empty requirement list shows the object even with no
		// progress.
		r.RequiredLevelIds = req.Split(',').Where(s => s != "").ToArray();
		// The check runs when the story file is read.
		Make<Story>().ReadStoryFile();
		Assert.Equal(shown, r.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(null, "market:")]
	[InlineData("IPhonePlayer", "itms-apps:")]
	[InlineData("WindowsPlayer", "https:")]
	public void RateOpensStoreOfPlatform(string platform, string url)
	{
		// A null platform gives a 'market:' link, iPhone gives 'itms-apps:', and Windows gives
		// 'https:'.
		System.Environment.SetEnvironmentVariable("GAME_PLATFORM", platform);
		var b = Make<Button>();
		b.onClick.AddListener(b.gameObject.AddComponent<ReviewsUrl>().RateOnStore);
		b.onClick.Invoke();
		Assert.StartsWith(url, Application.LastOpenedUrl);
	}

	[Fact]
	public void SoundToggleMutesAndReappliesAtNextStart()
	{
		Make<AudioController>();
		var t = Make<Toggle>();
		t.onValueChanged.AddListener(t.gameObject.AddComponent<SoundToggle>().SetMute);
		Engine.Step();
		// Turning the toggle on mutes sound and also turns music off.
		t.isOn = true;
		Assert.True(AudioController.IsSoundMuted);
		Assert.False(AudioController.IsMusicEnabled);
		Engine.Reset();
		AudioController.MuteSound(false);
		Make<AudioController>();
		t = Make<Toggle>(); t.gameObject.AddComponent<SoundToggle>();
		// The new AudioController restores the saved mute even though MuteSound(false) was called,
		// and the toggle takes the state on its first step.
		Assert.True(AudioController.IsSoundMuted);
		Engine.Step();
		Assert.True(t.isOn);
	}

	[Fact]
	public void ImitatorCopiesOtherToggle()
	{
		var o = Make<Toggle>(); o.isOn = true;
		var i = Make<ToggleImitator>(); i.OtherToggle = o;
		var t = i.GetComponent<Toggle>();
		// The listener is wired by hand; the imitator copies the other toggle on its first step
		// and on each change after.
		o.onValueChanged.AddListener(_ => i.OnOtherToggleSelected());
		Engine.Step();
		Assert.True(t.isOn);
		o.isOn = false;
		Assert.False(t.isOn);
	}

	[Fact]
	public void WallSelectRecordsDeselectHides()
	{
		var p = Make<LevelSelectionPanel>(); p.WallName = Make<Text>();
		var w = Make<WallSelector>("W1");
		w.LeToggle = w.gameObject.AddComponent<Toggle>(); w.LevelSelectionPanel = p;
		w.Scene = "chapter1"; w.LevelBackground = new Texture2D { name = "bg1" };
		// Records the name followed by the selection state, such as 'W1True'.
		string got = null; w.OnWallSelected += (n, s) => got = n + s;
		w.LeToggle.onValueChanged.AddListener(_ => w.OnSelectionChanged());
		w.Init();
		Assert.False(w.LeToggle.isOn);
		w.LeToggle.isOn = true;
		// Selecting stores the wall, scene and background as the static selection and puts the
		// wall name on the panel.
		Assert.Equal("W1 chapter1 bg1 W1 W1True", string.Join(" ", WallSelector.SelectedWall,
			WallSelector.SelectedScene, WallSelector.LevelBackgroundTexture, p.WallName.text, got));
		w.LeToggle.isOn = false;
		Assert.False(p.gameObject.activeSelf);
		Assert.Equal("W1False", got);
		// A fresh Init turns the toggle back on, since this wall is still the stored selection.
		w.Init();
		Assert.True(w.LeToggle.isOn);
	}

	[Theory]
	[InlineData(10, 21, 0.5f)]
	[InlineData(19, 21, 0.9f)]
	[InlineData(20, 21, 1f)]
	public void GaugeHoldsNearlyFullAtNinety(float cur, float total, float fill)
	{
		// Out of 21, a value of 10 gives 0.5, 19 stops at 0.9, and 20 fills to 1.
		var w = Make<WallSelector>(); w.CompletionGauge = Make<Image>();
		w.SetCompletionPercentage(cur, total);
		Assert.Equal(fill, w.CompletionGauge.fillAmount);
	}

	[Theory]
	[InlineData(V.Full, "MAIN WALL")]
	[InlineData(V.LightAubonne2016, "MAIN GATE")]
	public void DefaultWallFollowsVersion(V v, string wall)
	{
		// Enabling a game mode sets the static selected wall from its version.
		Mode(g => g.ParamVersion = v);
		Assert.Equal(wall, WallSelector.SelectedWall);
	}

	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 1)]
	public void NarrationStepsImagesThenLeaves(bool gunFactory, int flag)
	{
		Make<Navigation>();
		var n = Make<NextImage>();
		// The first two Next calls show the two sprites, and the third leaves for the menu.
		n.NextSprites = new[] { new Sprite(), new Sprite() };
		Engine.Step();
		Navigation.LoadGunFactoryOnMenuLoad = gunFactory;
		n.Next(); n.Next();
		Assert.Same(n.NextSprites[1], n.GetComponent<Image>().sprite);
		Assert.NotEqual(Navigation.N_Menu, Scene);
		n.Next();
		Assert.Equal(Navigation.N_Menu, Scene);
		// The gun factory flag set before leaving is saved as 1 or 0 under N_GunFactory.
		Assert.Equal(flag, PlayerPrefs.GetInt(Navigation.N_GunFactory));
	}

	[Theory]
	[InlineData(TG.PCConsole, Tr.ColorTint)]
	[InlineData(TG.Mobile, Tr.None)]
	public void TintOnlyForItsTarget(TG target, Tr tr)
	{
		Mode(g => g.ParamTargetGroup = target);
		var s = Make<Button>(); s.transition = Tr.None;
		s.gameObject.AddComponent<TintTransitionFeature>().IfTargetIs = TG.PCConsole;
		// A second feature on an object without a button is stepped as well.
		Make<TintTransitionFeature>().IfTargetIs = TG.PCConsole;
		Engine.Step();
		// The button gets ColorTint only when the mode targets PCConsole; on Mobile it keeps None.
		Assert.Equal(tr, s.transition);
	}

	[Theory]
	[InlineData(2, false, "11-")]
	[InlineData(4, false, "111")]
	[InlineData(2, true, "---")]
	public void ImageRowFillsSlots(int n, bool wait, string shown)
	{
		var r = Make<ImageRow>();
		r.ImageContainers = new[] { Make<Image>(), Make<Image>(), Make<Image>() };
		var s = Enumerable.Range(0, n).Select(_ => new Sprite()).ToArray();
		// Slot 2 starts with a sprite so the check below shows whether SetImages replaced it.
		r.ImageContainers[2].sprite = new Sprite();
		r.SetImages(s, wait);
		// Two sprites hide the third slot ('11-'), four fill all three, and wait hides every slot
		// ('---').
		Assert.Equal(shown, string.Concat(r.ImageContainers.Select(i => i.gameObject.activeSelf ? "1" : "-")));
		// ElementAtOrDefault gives null when there are fewer than three sprites, so slot 2's
		// sprite must then be cleared.
		if (!wait) Assert.Same(s.ElementAtOrDefault(2), r.ImageContainers[2].sprite);
	}
}
