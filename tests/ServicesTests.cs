/*
 * Tests the shop's buy buttons, the Play Games requests and the five-second animation pause, each
 * on a freshly loaded scene. Purchases are checked through UnityPurchasing's list of asked
 * products and its payForTests switch, and Play Games through the platform's recorded request
 * strings. Engine.Frame and Engine.Run advance game time so timed behaviour can be asserted.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ServicesTests : GameTest
{
	/// <summary>The shop of a scene: the map holds one; Level1 gets one added, as a level's shop would.</summary>
	static Purchase Shop(string scene)
	{
		Load(scene);
		// When the scene has no shop, one is added to "Store" and a frame is run before it is
		// looked up.
		if (Object.FindObjectOfType<Purchase>() == null)
		{
			Engine.Build(() => Scenes.Obj("Store").AddComponent<Purchase>());
			Engine.Frame();
		}
		return Object.FindObjectOfType<Purchase>();
	}

	static Text Countdown => Get<Text>(AnimationDetector.Instance, "anitext");
	static Vector3 Walker => Object.FindObjectOfType<MoveScript>().transform.position;
	/// <summary>
	/// ToArray copies the list, so a later Clear in Report leaves earlier results intact.
	/// </summary>
	static string[] Requests => PlayGamesPlatform.Instance.requests.ToArray();

	// The shop.

	[Fact]
	public void ABuyButtonAsksTheStoreAndAnUnpaidBuyGivesNothing()
	{
		var shop = Shop("level");
		StoreAndRetrieve.bee_cur_score = 30;

		shop.FiftyDiamonds();

		Assert.Equal(new[] { "50dia" }, UnityPurchasing.purchasesAsked);
		// Without payForTests the product is only requested, so the score stays at 30.
		Assert.Equal(30, StoreAndRetrieve.bee_cur_score);
	}

	[Fact]
	public void EachPaidProductGivesItsReward()
	{
		var shop = Shop("Level1");
		UnityPurchasing.payForTests = true;

		var diamonds = new Action[] { shop.FiftyDiamonds, shop.HundredDiamonds, shop.HundredFiftyDiamonds,
			shop.TwoHundredDiamonds, shop.TwoHundredFiftyDiamonds, shop.ThreeHundredDiamonds };
		for (int i = 0; i < diamonds.Length; i++)
		{
			int before = StoreAndRetrieve.bee_cur_score;
			diamonds[i]();
			// Button i must add 50*(i+1): for example, the first adds 50 and the sixth adds 300.
			Assert.Equal(50 * (i + 1), StoreAndRetrieve.bee_cur_score - before);
		}
		// The ad key starts empty and becomes "BeeAds" only after the ad-removal purchase.
		Assert.Equal("", PlayerPrefs.GetString("VJads"));
		shop.Buyaddremove();
		Assert.Equal("BeeAds", PlayerPrefs.GetString("VJads"));

		// StopAnimation is expected to start the same countdown that PauseAnim starts.
		shop.StopAnimation();
		Engine.Frame();
		Assert.True(Countdown.gameObject.activeSelf);
		Assert.Equal("5", Countdown.text);
		Assert.False(StoreAndRetrieve.stopani);
	}

	// Play Games.

	[Fact]
	public void SignInIsAskedOneSecondAfterWaking()
	{
		Load("level");
		Assert.Empty(Requests);

		Engine.Run(1f);

		Assert.Equal(new[] { "signin" }, Requests);
	}

	[Fact]
	public void AchievementsReportEachMilestoneTheScoreMeets()
	{
		Load("level");
		string[] Report(int score)
		{
			PlayGamesPlatform.Instance.requests.Clear();
			StoreAndRetrieve.bee_cur_score = score;
			LBandAchieve.Instance.AchiveUpdate();
			return Requests;
		}

		// 49 is below the first milestone, so nothing is sent.
		Assert.Empty(Report(49));
		// 120 meets only 50 and 100; 750 meets all fifteen milestones from 50 to 750.
		Assert.Equal(new[] { "achievement:ACHIEVEMENT_ID_50:100", "achievement:ACHIEVEMENT_ID_100:100" }, Report(120));
		Assert.Equal(Enumerable.Range(1, 15).Select(m => $"achievement:ACHIEVEMENT_ID_{50 * m}:100"), Report(750));
	}

	[Fact]
	public void ScoreIsReportedBeforeTheLeaderboardShows_AndEachScreenShows()
	{
		Load("level");
		StoreAndRetrieve.bee_cur_score = 120;

		LBandAchieve.Instance.leaderUpdated();
		LBandAchieve.Instance.leaderShow();
		LBandAchieve.Instance.achieve();

		// leaderUpdated sends the score and then the UI, so the leaderboard UI appears twice.
		Assert.Equal(new[] { "score:LEADERBOARD_ID:120", "leaderboardUI", "leaderboardUI", "achievementsUI" }, Requests);
	}

	// The animation stop.

	[Fact]
	public void PauseAnimCountsFiveSecondsDownWithTheAnimationsStopped()
	{
		Load("Level1");
		Assert.False(Countdown.gameObject.activeSelf);
		var at = Walker;

		AnimationDetector.Instance.PauseAnim();
		Engine.Frame();
		Assert.True(Countdown.gameObject.activeSelf);
		Assert.Equal("5", Countdown.text);
		Engine.Run(1f);
		Assert.Equal("4", Countdown.text);
		// 1 s plus 3.88 s is 4.88 s, still inside the pause, so the walker must not have moved.
		Engine.Run(3.88f);
		Assert.False(StoreAndRetrieve.stopani);
		Assert.Equal(at, Walker);

		// At 5.08 s the pause has ended, so the countdown is hidden and stopani is back to true.
		Engine.Run(0.2f);
		Assert.True(StoreAndRetrieve.stopani);
		Assert.False(Countdown.gameObject.activeSelf);
		Engine.Run(0.5f);
		Assert.NotEqual(at, Walker);
	}

	[Fact]
	public void ASecondPauseCountsAFullFiveSecondsAgain()
	{
		Load("Level1");
		AnimationDetector.Instance.PauseAnim();
		Engine.Run(5.1f);

		AnimationDetector.Instance.PauseAnim();
		// The second pause must last its own full five seconds, not what remains of the first.
		Engine.Run(4.9f);
		Assert.False(StoreAndRetrieve.stopani);
		Assert.True(Countdown.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.True(StoreAndRetrieve.stopani);
		Assert.False(Countdown.gameObject.activeSelf);
	}

	[Fact]
	public void PlayAnimRestoresNormalSpeedAndPlay()
	{
		Load("Level1");
		// One frame with Escape held stops play; timeScale is set to 0 by hand.
		Input.SetKey(KeyCode.Escape, true);
		Engine.Frame();
		Input.SetKey(KeyCode.Escape, false);
		Time.timeScale = 0;
		Assert.False(BowScript.Instance.st_game);

		AnimationDetector.Instance.PlayAnim();

		Assert.Equal(1, Time.timeScale);
		Assert.True(BowScript.Instance.st_game);
	}
}
