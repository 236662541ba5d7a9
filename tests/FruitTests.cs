using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class FruitTests : GameTest
{
	[Fact]
	public void FruitHitsOnTheCurrentRopeArePlayedScoredAndDestroyed()
	{
		Load("Level1");
		var apple = Fruit(0, 0);
		var banana = Fruit(0, 1);
		var trigger = BowScript.Instance.bee.GetComponent<DetectTrigger>();

		Hit(apple);
		// 0.6 s outlasts the 0.5 s batch that the hit starts, so the apple is played and destroyed
		// before the banana is hit.
		Engine.Run(0.6f);
		Hit(banana);
		Engine.Run(0.6f);

		Assert.Contains("apple", trigger.row0fruits[0].played);
		Assert.Contains("banana", trigger.row0fruits[1].played);
		// The fruit's parent object is what gets destroyed; the == null check goes through the
		// engine's Object equality and holds once that object is destroyed.
		Assert.True(apple.transform.parent.gameObject == null);
		Assert.True(banana.transform.parent.gameObject == null);
		// addScore counts every second batch, five a fruit: the second batch of one fruit gives 5.
		Assert.Equal("5", ScoreText);
	}

	static DetectTrigger Trigger => BowScript.Instance.bee.GetComponent<DetectTrigger>();

	/// <summary>
	/// Rope(r) gives the fourteen fruit colliders of rope r, in index order; the next test relies
	/// on a rope being lit at the fourteenth fruit.
	/// </summary>
	static Collider2D[] Rope(int rope) => Enumerable.Range(0, 14).Select(i => Fruit(rope, i)).ToArray();

	/// <summary>The bee touches the fruits in one frame; then their 0.5 s batch runs.</summary>
	static void HitAll(IEnumerable<Collider2D> fruits)
	{
		// The sequence is turned into a list first, so every Hit lands in the same frame before
		// time moves on.
		foreach (var f in fruits.ToList()) Hit(f);
		Engine.Run(0.6f);
	}

	[Fact]
	public void Rope0LightsAtFourteenWhileAHitOnRope1Waits()
	{
		Load("Level1");
		var t = Trigger;
		var rope0 = Rope(0);
		var names = rope0.Select(f => f.name).ToArray();
		var melon = Fruit(1, 0).transform.parent.gameObject;

		// Thirteen fruits of rope 0 plus the first fruit of rope 1: rope 0 stays unlit, and the
		// rope 1 fruit is played but kept alive in fruit_row1.
		HitAll(rope0.Take(13).Append(Fruit(1, 0)));
		Assert.Empty(t.ropes[0].played);
		Assert.Contains(melon, StoreAndRetrieve.fruit_row1);
		Assert.True(melon != null);
		Assert.Equal("honeydewmelon", t.row1fruits[0].played.Single());

		HitAll(rope0.Skip(13));
		// Each fruit of rope 0 played exactly one state, its own name, in rope order.
		Assert.Equal(names, t.row0fruits.Select(f => f.played.Single()));
		Assert.All(t.row0fruits, f => Assert.True(f == null));
		Assert.Equal("light", t.ropes[0].played.Single());
		Assert.True(t.ropegroup[0] == null);
		// Rope 1's turn comes in the same pass: the waiting fruit is scored, and Level1's walker
		// (phit) ends rope 1 at once; level 1 hands over to the third parrot and w_rope returns to 0.
		Assert.True(melon == null);
		Assert.Equal("light", t.ropes[1].played.Single());
		Assert.True(t.parrot[2].activeSelf && t.sec_parrot[0].activeSelf);
		Assert.Equal(0, StoreAndRetrieve.w_rope);
	}

	[Fact]
	public void Rope1HandsLevels5And6OverToTheirParrots()
	{
		Load("Level1");
		var t = Trigger;
		t.level = 5;
		HitAll(Rope(0));
		// Clearing rope 0 moves w_rope from 0 to 1.
		Assert.Equal(1, StoreAndRetrieve.w_rope);

		HitAll(new[] { Fruit(1, 0) });
		Assert.Equal("light", t.ropes[1].played.Single());
		Assert.True(t.parrot[2].activeSelf);
		Assert.False(t.sec_parrot[0].activeSelf);
		// At level 5 the handover shows sec_parrot[1] and not sec_parrot[0], unlike the level 1
		// case above.
		Assert.True(t.sec_parrot[1].activeSelf);
	}

	[Fact]
	public void Rope5EndsLevel4Once()
	{
		// The rope reached in an earlier run carries over into the level (DetectTrigger.Start).
		StoreAndRetrieve.w_rope = 5;
		Load("Level1");
		var t = Trigger;
		t.level = 4;
		// Rope 5 is mapped onto Level1's rope 1 objects: row5fruits reuses the row 1 fruits, and
		// ropes and ropegroup put rope 1's entries at index 5, leaving 1 to 4 null.
		t.row5fruits = t.row1fruits;
		t.ropes = new[] { t.ropes[0], null, null, null, null, t.ropes[1] };
		t.ropegroup = new[] { t.ropegroup[0], null, null, null, null, t.ropegroup[1] };
		LevelEndTests.Win();

		// Twelve of rope 1's fourteen fruits are enough to light rope 5 here.
		HitAll(Rope(1).Take(12));
		Assert.Equal("light", t.ropes[5].played.Single());
		Assert.True(ScoreUpdate.Instance.leafPan.activeSelf);
		// Assert.Single with a value checks that exactly one shown ad equals "rewardedVideo", so
		// the level end ran once.
		Assert.Single(Advertisement.shown, "rewardedVideo");
		Assert.Equal(2, SceneCtrl.Instance.star.played.Count);
	}

	/// <summary>Level1, then a detector T on its own object, set up by set (with the Pendulums,
	/// idle, that the cages report to).</summary>
	static T Detector<T>(Action<T> set) where T : MonoBehaviour
	{
		Load("Level1");
		T d = null;
		// set runs inside Build, so the detector's fields are filled before Engine.Frame advances
		// the scene once.
		Engine.Build(() =>
		{
			Scenes.Add<Pendulum>("Pendulum").enabled = false;
			Scenes.Add<Pendulum1>("Pendulum1").enabled = false;
			d = Scenes.Add<T>("Detector");
			set(d);
		});
		Engine.Frame();
		return d;
	}

	/// <summary>Six ropes of fruit on kinematic bodies, named as the detectors' tables name them
	/// (ropes 4 and 5 reuse the names of ropes 0 and 1).</summary>
	static void Ropes(MonoBehaviour d)
	{
		// These are the fruit names of Level1's ropes 0 and 1; ropes 0, 1, 4 and 5 reuse them.
		var names = new[] { 0, 1 }.Select(r => Rope(r).Select(f => f.name)).ToArray();
		string[][] more = { new[] { "Orange", "papaya", "Quince", "Raspberry", "strawberries", "Tomato" },
			new[] { "ugli", "Velvet Pink Banana", "watermelon", "Ximenia caffra fruit", "Yellow Passion", "zinfandel" } };
		var ropes = new Animator[6];
		var groups = new GameObject[6];
		for (int r = 0; r < 6; r++)
		{
			groups[r] = Scenes.Obj("Group" + r);
			ropes[r] = Scenes.Add<Animator>("Rope" + r, groups[r].transform);
			Scenes.Add<EdgeCollider2D>("Edge", ropes[r].transform);
			// r % 4 < 2 gives Level1's names to ropes 0, 1, 4 and 5. Ropes 2 and 3 take their six
			// names and then the same names with "1" added, so twelve fruits each; for example, r
			// = 3 gives "ugli" up to "zinfandel", then "ugli1" up to "zinfandel1".
			var row = r % 4 < 2 ? names[r % 2] : more[r - 2].Concat(more[r - 2].Select(n => n + "1"));
			Scenes.Set(d, "row" + r + "fruits", row.Select(n =>
			{
				var fruit = Scenes.Add<Animator>(n + "Fruit", groups[r].transform);
				fruit.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
				// The leaf collider, tagged Leaf, is child 0 of each fruit, which is what Leaves
				// reads back.
				Scenes.Add<BoxCollider2D>(n, fruit.transform).tag = "Leaf";
				return fruit;
			}).ToArray());
		}
		Scenes.Set(d, "ropes", ropes);
		Scenes.Set(d, "ropegroup", groups);
	}

	static Collider2D[] Leaves(MonoBehaviour d, int rope) =>
		Get<Animator[]>(d, "row" + rope + "fruits").Select(f => f.transform.GetChild(0).GetComponent<Collider2D>()).ToArray();

	static void Send(MonoBehaviour d, IEnumerable<Collider2D> others)
	{
		// The list is taken first, then each collider is delivered as an OnTriggerEnter2D message,
		// as if the detector's trigger had been touched.
		foreach (var o in others.ToList()) d.SendMessage("OnTriggerEnter2D", o);
	}

	[Fact]
	public void PowerTriggerDropsItsFruitAndEachClearedRopeItsOwnGroup()
	{
		var d = Detector<DetectPowerTrigger>(t =>
		{
			Ropes(t);
			t.level = 1;
			t.powerbee = Scenes.Hidden("PowerBee");
		});
		var bomb = Scenes.Add<Rigidbody2D>("Bomb");
		bomb.tag = "Bomb";
		Send(d, new[] { bomb.gameObject.AddComponent<BoxCollider2D>() });
		Assert.True(d.powerbee.activeSelf);
		Assert.Equal(new Vector2(-50, -20), bomb.velocity);

		// Ropes 4 and 5 are expected to play the same light states as ropes 0 and 1.
		string[] lights = { "light", "light1", "light2", "light3", "light", "light1" };
		for (int r = 0; r < 6; r++)
		{
			var leaves = Leaves(d, r);
			var body = leaves[0].GetComponentInParent<Rigidbody2D>();
			float y = body.transform.position.y;
			Send(d, leaves);
			Engine.Run(0.2f);
			// After 0.2 s the first fruit's body is lower than before, so it has dropped; by 1 s
			// the rope is lit and its group destroyed.
			Assert.True(body.transform.position.y < y);
			Engine.Run(0.8f);
			Assert.Equal(lights[r], d.ropes[r].played.Single());
			Assert.True(d.ropegroup[r] == null, "group " + r);
		}
		Assert.True(ScoreUpdate.Instance.leafPan.activeSelf);
	}

	/// <summary>A cage as the detectors read it, on a stand: child 0 the lid, 3 the smoke, 4 the bird.</summary>
	static Collider2D Cage(string name, float x)
	{
		// The stand sits at (x, 20), and the cage has five children, each with a kinematic body
		// and an Animator.
		var cage = Scenes.Add<BoxCollider2D>(name, Scenes.Obj(name + "Stand", null, x, 20).transform);
		cage.tag = "Cage";
		for (int i = 0; i < 5; i++)
		{
			var part = Scenes.Obj("Part" + i, cage.transform);
			part.AddComponent<Rigidbody2D>().isKinematic = true;
			part.AddComponent<Animator>();
		}
		return cage;
	}

	/// <summary>
	/// Winning is read from the w_sts image showing sprite sts[0].
	/// </summary>
	static void AssertWon() => Assert.Same(ScoreUpdate.Instance.sts[0], ScoreUpdate.Instance.w_sts.sprite);

	[Fact]
	public void Trigger1CountsBulletsInPowerModeAndItsLastCageWins()
	{
		Collider2D cage = null;
		var d = Detector<DetectTrigger1>(t =>
		{
			Ropes(t);
			t.ss = Scenes.Obj("Shot");
			t.t_obj = Scenes.Obj("Sky", null, 0, 50);
			t.cage_cover = Scenes.Add<Rigidbody2D>("Cover").gameObject;
			cage = Cage("cage", 0);
			Scenes.Set(t, "cageCount", 1);
		});
		TimerControl.Instance.addPowerbee();
		var fruits = Leaves(d, 0).Take(3).ToArray();
		foreach (var f in fruits) f.gameObject.AddComponent<Rigidbody2D>().velocity = Vector2.one;
		// Three leaves get moving bodies, and the last two are tagged Bullet.
		fruits[1].tag = fruits[2].tag = "Bullet";
		Send(d, fruits);
		Assert.Empty(d.row0fruits[0].played);
		// Bullet hits turn their bodies Static at once, but no fruit is played until the batch
		// runs.
		Assert.All(fruits.Skip(1), f => Assert.Equal(RigidbodyType2D.Static, f.GetComponent<Rigidbody2D>().bodyType));
		Engine.Run(0.6f);
		Assert.Equal(new[] { "banana", "cantaloupe" }, d.row0fruits.Skip(1).Take(2).Select(f => f.played.Single()));
		Assert.True(fruits[0] != null && fruits[1] == null && fruits[2] == null);
		Assert.Equal("10", Get<Text>(ScoreUpdate.Instance, "ins_current_score").text);

		Send(d, new[] { cage });
		// As in the Trigger2 test, the entry is repeated only while the cage's collider is still
		// on.
		if (cage.enabled) Send(d, new[] { cage });
		Assert.Equal("smoke", cage.transform.GetChild(3).GetComponent<Animator>().played.Single());
		Assert.True(SceneCtrl.Instance.gameover && Pendulum.Instance.cagerot);
		Engine.Run(2);
		Assert.True(cage == null);
		AssertWon();
	}

	[Fact]
	public void Trigger2FreesTheBirdOfEachCageAndTheLastBirdWins()
	{
		Collider2D left = null, right = null;
		var d = Detector<DetectTrigger2>(t =>
		{
			left = Cage("cage", -5);
			right = Cage("cage1", 5);
			t.ss = Scenes.Obj("Shot");
			t.t_obj = Scenes.Obj("Sky", null, 0, 50);
			t.parrot = new GameObject[2];
			t.cage_top = new GameObject[2];
			t.smoke = new Animator[2];
			t.cage_cover = new[] { Scenes.Add<Rigidbody2D>("Cover0").gameObject, Scenes.Add<Rigidbody2D>("Cover1").gameObject };
			Scenes.Set(t, "cageCount", 2);
		});
		var bird = right.transform.GetChild(4).GetComponent<Animator>();
		Send(d, new[] { right });
		// The bee leaves and enters the opened cage again: the physics sends it only while its trigger is on.
		if (right.enabled) Send(d, new[] { right });
		// The bird of the right cage, child 4 of cage1, fills parrot slot 1.
		Assert.Same(bird.gameObject, d.parrot[1]);
		Assert.Equal("smoke", d.smoke[1].played.Single());
		Assert.Equal(new Vector2(-3.5f, 5.5f), d.cage_top[1].GetComponent<Rigidbody2D>().velocity);
		Engine.Run(2);
		Assert.Contains("parrotfly", bird.played);
		Assert.True(right == null);
		// One of the two cages is open, so there is no game over and no leaf panel yet.
		Assert.False(SceneCtrl.Instance.gameover || ScoreUpdate.Instance.leafPan.activeSelf);

		Send(d, new[] { left });
		// Opening the last cage sets gameover and cagerot on both pendulums.
		Assert.True(SceneCtrl.Instance.gameover && Pendulum.Instance.cagerot && Pendulum1.Instance.cagerot);
		Engine.Run(2);
		Assert.True(left == null);
		AssertWon();
	}
}
