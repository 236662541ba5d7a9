/*
 * Checks how Level1 ends and what the end panels then offer. Win sends a fruit into the catch
 * zone, and Bite runs frames until the insect's bite opens a panel. Below level 14 that panel is
 * the lose panel; from level 14 on it is the extra-life offer. The tests then check ScoreUpdate's
 * panels and texts, SceneCtrl's animators and buttons, the stored level and star counts, and the
 * ads recorded. The last test checks the score formula and LevelProfile's clamps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelEndTests : GameTest
{
	/// <summary>
	/// Read afresh on each use, because retryGame destroys the ScoreUpdate and a new one takes its
	/// place.
	/// </summary>
	static ScoreUpdate Panel => ScoreUpdate.Instance;

	/// <summary>The catch zone takes a fruit, which counts the level as won (SceneCtrl.gameover).</summary>
	internal static void Win() => Object.FindObjectOfType<RegenrateStone>().SendMessage("OnTriggerEnter2D", Fruit(0, 0));

	/// <summary>Runs until Level1's insect bites the fruit at the end of its path and the level end
	/// opens a panel.</summary>
	static void Bite()
	{
		// Stops at whichever panel opens first. The 3000-frame cap keeps a level that never ends
		// from hanging the test, and callers assert on the panel themselves.
		for (int i = 0; i < 3000 && !Panel.leafPan.activeSelf && !Panel.addLife.activeSelf; i++) Engine.Frame();
	}

	/// <summary>
	/// BowScript.a picks the result: 0 gives two stars and 1 gives three, so the status and score
	/// read 10 or 15, five per star.
	/// </summary>
	[Theory]
	[InlineData(0, 2)]
	[InlineData(1, 3)]
	public void AWonLevelShowsItsStarsAndScore(int a, int stars)
	{
		Load("Level1");
		BowScript.Instance.a = a;
		// GameTest hands each test an empty StarCount, so these two are its only entries before
		// the win.
		StoreAndRetrieve.StarCount.Add("Level1", 1);
		StoreAndRetrieve.StarCount.Add("Level2", 1);
		Win();
		Bite();
		Engine.Run(2);

		var ctrl = SceneCtrl.Instance;
		Assert.Same(Panel.sts[0], Panel.w_sts.sprite);
		Assert.Equal(new[] { "staranim", "staranim" }, ctrl.star.played);
		Assert.Equal("staranim1", ctrl.star1.played.Single());
		// Only a three-star win plays the third star's clip.
		Assert.Equal(stars == 3, ctrl.star2.played.Contains("staranim2"));
		Assert.Equal("paneldiamond", ctrl.diamond.played.Single());
		Assert.Equal(stars, StoreAndRetrieve.star[1]);
		Assert.Equal($"Congragulations You Have Collected {stars * 5}     In This Level", Panel.status.text);
		Assert.Equal((stars * 5).ToString(), ScoreText);
		Assert.False(BowScript.Instance.st_game);
	}

	[Fact]
	public void BelowLevel14ALossShowsTheLosePanelAndNoOffer()
	{
		Load("Level1");
		Bite();
		// At the default TotalLevel, below 14, a loss opens the lose panel at once, with the
		// second sprite of sts.
		Assert.True(Panel.leafPan.activeSelf);
		Assert.Same(Panel.sts[1], Panel.w_sts.sprite);
		Assert.Equal("Sorry! You Didn't Completed This Level", Panel.status.text);
		Assert.Contains("rewardedVideo", Advertisement.shown);
		// The video is watched, but with no offer open it gives no life.
		Assert.False(Panel.addLife.activeSelf || BowScript.Instance.b[5].activeSelf);
	}

	[Fact]
	public void FromLevel14ALossOffersTheExtraLifeUntilItsBarFills()
	{
		// Level 14 is the first at which a loss opens the extra-life offer instead.
		StoreAndRetrieve.TotalLevel = 14;
		Load("Level1");
		Bite();
		Assert.True(Panel.addLife.activeSelf);
		Assert.False(Panel.leafPan.activeSelf);
		Engine.Run(2);
		// At 2 s the bar reads 0.3, so it fills at 0.15 a second and is full after about 6.7 s:
		// still open at 6.6 s, closed at 6.8 s, when the lose panel takes its place.
		Assert.Equal(0.3, Panel.video_ad.fillAmount, 2);
		Engine.Run(4.6f);
		Assert.True(Panel.addLife.activeSelf);
		Engine.Run(0.2f);
		Assert.False(Panel.addLife.activeSelf);
		Assert.True(Panel.leafPan.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AdsShowUntilTheAdRemoverIsBoughtAndTheExtraLifeComesEitherWay(bool removed)
	{
		// A VJads value of BeeAds marks the ad remover as bought; with it, no ad is recorded at
		// all.
		if (removed) PlayerPrefs.SetString("VJads", "BeeAds");
		StoreAndRetrieve.TotalLevel = 14;
		Load("Level1");
		Bite();
		Panel.AddOneLife();
		Assert.False(Panel.addLife.activeSelf);
		Assert.True(BowScript.Instance.b[5].activeSelf);
		Assert.Equal("2", Panel.extralife.text);
		Assert.Equal(1, BowScript.Instance.a);
		Assert.Equal(0, Panel.video_ad.fillAmount);

		// Escape opens the pause, which shows the video ad, and desPanelBanner hides the banner;
		// both reach the ad record only without the remover.
		Input.SetKey(KeyCode.Escape, true);
		Engine.Frame();
		AngryBeesAds.Instance.desPanelBanner();
		Assert.Equal(removed ? new string[0] : new[] { "rewardedVideo", "video", "banner hidden" }, Advertisement.shown);
	}

	[Fact]
	public void TheExtraLifeBeeIsPutOnTheOpenBowAndFliesWhileNoEndPanelOpens()
	{
		StoreAndRetrieve.TotalLevel = 14;
		Load("Level1");
		Bite();
		GameObject waiting = BowScript.Instance.bee;
		Panel.AddOneLife();
		Engine.Frame();
		Assert.Same(BowScript.Instance.b[5], BowScript.Instance.bee);
		Assert.False(waiting.activeSelf || StoreAndRetrieve.one_comp);

		// The bee on b[5] is pulled 18 below the bow and let go. Seven seconds later it is above y
		// 0, and no end panel has opened.
		GameObject bee = ShootingTests.Drag(new Vector3(0, -18, 0));
		bee.SendMessage("OnMouseUp");
		Engine.Run(7);
		Assert.True(bee.transform.position.y > 0);
		Assert.False(Panel.leafPan.activeSelf || Panel.addLife.activeSelf);
	}

	[Fact]
	public void TheEndPanelsButtonsGoHomeRetryAndGoOnOnlyWhenWon()
	{
		Engine.RegisterScene("Level2", () => { });
		Load("Level1");
		Bite();
		var bow = BowScript.Instance;
		SceneCtrl.Instance.LoadHome();
		Engine.Frame();
		Assert.Equal("level", SceneManager.GetActiveScene().name);
		Assert.True(StoreAndRetrieve.stopani && bow.st_game);

		Load("Level1");
		SceneCtrl.Instance.NextLevel();
		// Without a win NextLevel refuses with this status and opens the shop about 3.5 s later:
		// still closed at 3.4 s, open at 3.6 s.
		Assert.StartsWith("You Have Not Scored Three Stars", Panel.status.text);
		Engine.Run(3.4f);
		Assert.False(ShopPanel.Instance.panel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(ShopPanel.Instance.panel.activeSelf);

		StoreAndRetrieve.w_rope = 1;
		var old = Panel;
		SceneCtrl.Instance.retryGame();
		Engine.Frame();
		// Unity's == treats a destroyed object as null, so this shows that the reload destroyed
		// the old ScoreUpdate.
		Assert.True(old == null && Panel != null);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Assert.Equal(0, StoreAndRetrieve.w_rope);
		Assert.True(SceneCtrl.replay);

		Win();
		SceneCtrl.Instance.NextLevel();
		Engine.Frame();
		Assert.Equal("Level2", SceneManager.GetActiveScene().name);
		Assert.Equal(2, StoreAndRetrieve.TotalLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void EscapePausesThePlayAndResumeGoesOn()
	{
		Load("Level1");
		var insect = MoveScript.Instance.transform;
		Input.SetKey(KeyCode.Escape, true);
		Engine.Frame();
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal("video", Advertisement.shown.Single());
		Assert.True(SceneCtrl.Instance.pause.activeSelf);
		Assert.False(StoreAndRetrieve.stopani || BowScript.Instance.st_game);
		var at = insect.position;
		Engine.Run(1);
		// The insect does not move during the paused second, and moves again within a second of
		// ResumeGame.
		Assert.Equal(at, insect.position);

		SceneCtrl.Instance.ResumeGame();
		Assert.False(SceneCtrl.Instance.pause.activeSelf);
		Assert.True(StoreAndRetrieve.stopani && BowScript.Instance.st_game);
		Engine.Run(1);
		Assert.NotEqual(at, insect.position);
	}

	[Fact]
	public void ABallOnTheDeadlineEndsTheRoundAndFreezesTheLine()
	{
		Load("Level1");
		Deadline line = null;
		GameManager manager = null;
		Engine.Build(() =>
		{
			line = Scenes.Add<Deadline>("Deadline");
			line.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
			manager = Scenes.Add<GameManager>("GameManager");
			manager.deadline = line;
		});
		Engine.Frame();
		var body = line.GetComponent<Rigidbody2D>();
		var ball = Scenes.Obj("Ball");
		// The ball is not yet on the Ball layer, so the contact is ignored: the line stays dynamic
		// and no panel opens.
		line.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
		Assert.False(body.isKinematic || Panel.leafPan.activeSelf);

		ball.layer = LayerMask.NameToLayer("Ball");
		line.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
		Assert.Equal(Common.GameState.Gameover, manager.gameState);
		Assert.True(Panel.leafPan.activeSelf);
		Assert.True(body.isKinematic);
		line.Reset();
		Assert.False(body.isKinematic);
	}

	[Fact]
	public void ScoreAndTheClampsOfLevelProfile()
	{
		Assert.Equal(38, new Score().CalculateScore(3, 4));
		int[] Get(int time, int rows, int colors)
		{
			var p = new LevelProfile { _timeToPushDown = time, _initRows = rows, _numberOfDifferentColors = colors };
			return new[] { p.GetTimeToPushDown(), p.GetInitRow(), p.GetNumColor() };
		}
		// Each getter clamps: time to 1..100, rows to 1..12 and colours to 2..5. Values already in
		// range pass unchanged, as the middle row shows.
		Assert.Equal(new[] { 1, 1, 2 }, Get(0, 0, 1));
		Assert.Equal(new[] { 50, 6, 3 }, Get(50, 6, 3));
		Assert.Equal(new[] { 100, 12, 5 }, Get(101, 13, 6));
	}
}
