/*
 * Checks the level map and the small scripts around it. Map stores the reached level, loads the
 * map scene and returns its LevelLock buttons sorted by name. State turns a button's sprite,
 * raycast flag, first child and leading gold stars into a short string, so a whole map can be
 * compared in one assert. Other tests cover which scenes the level buttons load, how the list
 * moves, the sound toggle, the share and store links, QuitApplication's wait panel and the FPS
 * label.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The level map, the start panel and the small scripts around it: sound button, share and
/// store links, FPS overlay.</summary>
public class MapTests : GameTest
{
	/// <summary>Loads the map with the reached level stored; its buttons Level1..Level4 in order.</summary>
	static LevelLock[] Map(int reached)
	{
		// Set before loading because the map reads it as it starts. FirstRunCountsAsLevelOne shows
		// the load rewriting 0 to 1.
		StoreAndRetrieve.TotalLevel = reached;
		Load("level");
		// Name order gives Level1..Level4 only while there are fewer than ten buttons, because
		// Level10 would sort before Level2.
		return Object.FindObjectsOfType<LevelLock>().OrderBy(l => l.name).ToArray();
	}

	/// <summary>"open", "locked" (or "half open") and the leading gold stars.</summary>
	static string State(LevelLock level)
	{
		var image = level.GetComponent<Image>();
		// All three signs give "open", some of them "half open", none "locked".
		var shown = new[] { image.sprite == level.unlock, image.raycastTarget, level.transform.GetChild(0).gameObject.activeSelf };
		// Counts gold from the left and stops at the first star that is not gold, so gold in slots
		// 0 and 2 only counts 1.
		int gold = level.how_many_star.TakeWhile((s, i) => s.sprite == level.gold[i]).Count();
		return (shown.All(b => b) ? "open " : shown.Any(b => b) ? "half open " : "locked ") + gold;
	}

	[Fact]
	public void MapUnlocksReachedLevelsAndGildsPassedOnes()
	{
		// With level 3 reached, levels 1 and 2 are passed with three stars, level 3 is open with
		// none and level 4 is locked.
		Assert.Equal(new[] { "open 3", "open 3", "open 0", "locked 0" }, Map(3).Select(State));
	}

	[Fact]
	public void FirstRunCountsAsLevelOne()
	{
		Assert.Equal(new[] { "open 0", "locked 0", "locked 0", "locked 0" }, Map(0).Select(State));
		Assert.Equal(1, StoreAndRetrieve.TotalLevel);
	}

	[Fact]
	public void PastLevelSevenPassedLevelsGetOneOrTwoStarsAndHowManyStarSetsTheCount()
	{
		var levels = Map(9);
		// Past level seven, passed levels show one or two stars, and the assert accepts either.
		Assert.All(levels.Select(State), s => Assert.Contains(s, new[] { "open 1", "open 2" }));
		levels[0].HowManyStar(3);
		Assert.Equal("open 3", State(levels[0]));
	}

	[Fact]
	public void LevelButtonsLoadOnlyReachedLevels()
	{
		// Both scenes are registered empty, so only SaveLevel's own check keeps level 4 from
		// loading.
		Engine.RegisterScene("Level3", () => { });
		Engine.RegisterScene("Level4", () => { });
		Map(3);
		SceneCtrl.Instance.SaveLevel(4);
		Engine.Frame();
		Assert.Equal("level", SceneManager.GetActiveScene().name);
		SceneCtrl.Instance.SaveLevel(3);
		Engine.Frame();
		Assert.Equal("Level3", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LevelListMoves150ByButtonsAndOnlyAMiddleDragMovesIt()
	{
		Map(1);
		var manager = Object.FindObjectOfType<LevelManager>();
		var list = manager.lev.transform;
		manager.FindLevel();
		Assert.Equal(-150, list.localPosition.y);
		manager.FindLevel1();
		Assert.Equal(0, list.localPosition.y);

		var scroll = Object.FindObjectOfType<MiddleScrollRect>();
		// A drag with delta (3, -40) moves the list by exactly that, but only while mouse button
		// 2, the middle one, is held; with button 0 held the list stays at zero.
		var drag = new PointerEventData { delta = new Vector2(3, -40) };
		Input.SetMouseButton(0, true);
		scroll.OnDrag(drag);
		Assert.Equal(Vector3.zero, list.localPosition);
		Input.SetMouseButton(0, false);
		Input.SetMouseButton(2, true);
		scroll.OnDrag(drag);
		Assert.Equal(new Vector3(3, -40, 0), list.localPosition);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesMusicAndParrot()
	{
		Load("Level1");
		Level13Anim2 parrot = null;
		Engine.Build(() =>
		{
			parrot = Scenes.Add<Level13Anim2>("Parrot");
			parrot.ani_obj = new[] { Scenes.Add<Animator>("ParrotCall"), Scenes.Add<Animator>("ParrotHelp") };
			parrot.soundImg = Scenes.Add<Image>("SoundButton");
			parrot.on_off = Scenes.Sprites(2, "sound");
			parrot.par_audio = Scenes.Add<AudioSource>("ParrotAudio");
		});
		// The parrot's first call is silent (Start sets sound after the call); its second is heard.
		Engine.Run(1.5f);
		var music = ScoreUpdate.Instance.bgsnd;
		Assert.True(music.isPlaying && parrot.par_audio.isPlaying);

		// The first press shows the second sprite and silences the music and the parrot; the
		// second press brings all three back.
		parrot.SoundCtrl();
		Engine.Run(2);
		Assert.Same(parrot.on_off[1], parrot.soundImg.sprite);
		Assert.False(music.isPlaying);
		Assert.False(parrot.par_audio.isPlaying);

		parrot.SoundCtrl();
		Engine.Run(2);
		Assert.Same(parrot.on_off[0], parrot.soundImg.sprite);
		Assert.True(music.isPlaying);
		Assert.True(parrot.par_audio.isPlaying);
	}

	[Fact]
	public void ShareStartsOneTextIntentAndLinksOpenTheStore()
	{
		share links = null;
		Engine.Build(() => links = Scenes.Add<share>("Share"));
		links.shareText();
		// Exactly one startActivity call, with a single Intent as its argument, whose setup calls
		// are checked in order.
		var start = Assert.Single(AndroidJavaObject.log, c => c.method == "startActivity");
		var intent = (AndroidJavaObject)Assert.Single(start.args);
		Assert.Equal("android.content.Intent", intent.className);
		Assert.Equal(new[]
		{
			"setAction android.intent.action.SEND",
			"setType text/plain",
			"putExtra android.intent.extra.SUBJECT RenlaRixUnit",
			"putExtra android.intent.extra.TEXT https://play.google.com/store/apps/developer?id=renlarix+unit",
		}, intent.calls.Select(c => c.method + " " + string.Join(" ", c.args)));

		// Each link opens one store URL, recorded in call order.
		links.RateIt();
		links.OpenMoreGames();
		Assert.Equal(new[] { "market://details?id=com.renlarix.angrybees&hl=en", "market://search?q=renlarixtech" }, Application.openedURLs);
	}

	[Fact]
	public void FirstStartShowsTheWaitPanelForEightSecondsThenRemovesTheBanner()
	{
		// GameTest resets statics for each test, so this load counts as the game's first start.
		// The panel stays through 7.8 s and closes at 8 s, and only then is the banner hidden.
		Load("level");
		var wait = QuitApplication.Instance.wait;
		Assert.True(wait.activeSelf);
		Engine.Run(7.8f);
		Assert.True(wait.activeSelf);
		Assert.Empty(Advertisement.shown);
		Engine.Run(0.2f);
		Assert.False(wait.activeSelf);
		Assert.False(QuitApplication.playG);
		Assert.Equal(new[] { "banner hidden" }, Advertisement.shown);
	}

	[Fact]
	public void SecondStartOfTheMapShowsNoWaitPanel()
	{
		Load("level");
		// A second load in the same test keeps the wait panel hidden, and playG is set.
		Load("level");
		Assert.False(QuitApplication.Instance.wait.activeSelf);
		Assert.True(QuitApplication.playG);
	}

	[Fact]
	public void PlayHidesTheWaitPanelAtOnceAndExitQuits()
	{
		Load("level");
		var quit = QuitApplication.Instance;
		// playGame closes the panel at once instead of after the 8 s.
		quit.playGame();
		Assert.False(quit.wait.activeSelf);
		Assert.False(QuitApplication.playG);
		quit.ExitGame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void FpsOverlayDrawsTheFramesCountedOverHalfASecond()
	{
		// Shows 0 until the first half second ends, then 25 frames in 0.5 s read as 50.
		Engine.Build(() => Scenes.Add<FPSCounter>("FPS"));
		Engine.Run(0.4f);
		Assert.Equal(new[] { "FPS: 0" }, GUI.labels);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "FPS: 50" }, GUI.labels);
	}
}
