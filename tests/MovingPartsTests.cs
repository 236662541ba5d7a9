/*
 * Tests the parts that move during a level: the round timer and its power-bee window, the power
 * bee, the rope queue, walkers that follow waypoint paths, and pendulums, cages, knots, chains,
 * the tail and the parrot loops. Most tests load Level1 for its bow, score and timer, then create
 * extra objects in one Build call. Walker, Path, Body and CageParts set up those objects' fields.
 * Time moves through Engine.Frame and Engine.Run, and the expected numbers assume 50 frames a
 * second. At that rate a frame moves a walker of speed 1 by 0.02 units.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The round timer and power bee, the walkers, and the pendulums, cages, knots, chains and
/// parrots.</summary>
public class MovingPartsTests : GameTest
{
	static TimerControl Timer => TimerControl.Instance;

	/// <summary>
	/// Runs the factory inside Engine.Build and returns what it made, so the test keeps typed
	/// references to objects created there.
	/// </summary>
	static T Build<T>(Func<T> build)
	{
		T made = default;
		Engine.Build(() => made = build());
		return made;
	}

	/// <summary>
	/// Runs at most 3000 frames, 60 s at 50 frames a second, and fails the test if done is still
	/// false.
	/// </summary>
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	/// <summary>
	/// Reads x, y pairs and makes one waypoint per pair, named Way0, Way1 and so on; an odd last
	/// value is ignored.
	/// </summary>
	static Transform[] Path(params float[] xy) =>
		Enumerable.Range(0, xy.Length / 2).Select(i => Obj("Way" + i, null, xy[2 * i], xy[2 * i + 1]).transform).ToArray();

	/// <summary>A walker standing on path[wayId], speed 1, go_rope set, an animator (or an array of
	/// one) on each animator field, and a clock hand where it has one.</summary>
	static T Walker<T>(Transform[] path, int wayId, string name = null) where T : MonoBehaviour
	{
		// Only public fields are scanned, so a private Animator field is left empty.
		Vector3 at = path[wayId].position;
		var w = Add<T>(name ?? typeof(T).Name, null, at.x, at.y);
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(Animator)) f.SetValue(w, Add<Animator>(f.Name, w.transform));
			else if (f.FieldType == typeof(Animator[])) f.SetValue(w, new[] { Add<Animator>(f.Name, w.transform) });
		foreach (var (field, value) in new (string, object)[] { ("path1", path), ("wayId", wayId), ("speed", 1f), ("go_rope", true) })
			Set(w, field, value);
		// The hand is a child of the walker, so it moves with it.
		if (typeof(T).GetField("seconds") != null) Set(w, "seconds", Obj("Hand", w.transform).transform);
		return w;
	}

	/// <summary>
	/// A free body at (x, 0) with the collider that triggers send and the animator whose clips the
	/// catch tests read.
	/// </summary>
	static Rigidbody2D Body(string name, float x, string tag = "Untagged")
	{
		var g = Obj(name, null, x, 0);
		g.tag = tag;
		g.AddComponent<CircleCollider2D>();
		g.AddComponent<Animator>();
		return g.AddComponent<Rigidbody2D>();
	}

	/// <summary>What a pendulum releases: the cage (at 0, 5; its target 8 to the right), the ball and
	/// its shine, the rope, the blast animator, and the lock "cage" hanging on a kinematic knot.</summary>
	static void CageParts(object pendulum)
	{
		var ball = Add<SpriteRenderer>("CageBall").gameObject;
		Add<SpriteRenderer>("Shine", ball.transform);
		var knot = Add<Rigidbody2D>("Knot");
		knot.isKinematic = true;
		var lockObj = Add<SpriteRenderer>("cage", knot.transform).gameObject;
		lockObj.tag = "Cage";
		lockObj.AddComponent<BoxCollider2D>().isTrigger = true;
		// Tests see the release through circlerop: the lock child on the kinematic knot, whose
		// body turns dynamic when hit.
		foreach (var (field, value) in new (string, object)[] { ("cage", Obj("Cage", null, 0, 5)), ("c_tobj", Obj("CageTarget", null, 8, 5)),
			("cageBall", ball), ("cagerope", Add<Animator>("CageRope")), ("rope", Add<SpriteRenderer>("Rope").gameObject), ("circlerop", lockObj) })
			Set(pendulum, field, value);
	}

	// Round timer and power bee.

	[Fact]
	public void TimeTextShowsTheRoundedTimeLeft()
	{
		Load("Level1");
		Engine.Run(2f);
		// The round starts at 120 s, so after 2 s the text reads 118.
		Assert.Equal("118", Timer.time_text.text);
	}

	[Fact]
	public void PowerBeeWindowOpensAt113SecondsLeftAndCountsDown()
	{
		// The window opens after 7 s, at 113 s left: closed at 6.8 s, open at 7.0 s with a
		// 30-second count.
		Load("Level1");
		Engine.Run(6.8f);
		Assert.False(Timer.beebutton.activeSelf);
		Engine.Run(0.2f);
		Assert.True(Timer.beebutton.activeSelf && Timer.animpanel.activeSelf && Timer.animwarntext.activeSelf);
		Assert.Equal("30", Timer.animtime.text);
		// The warning goes after 7.3 to 7.6 s in the window, when the count reads 22 (30 minus
		// 7.6, rounded down). Both button and panel close exactly 30 s in: open at 29.8 s, closed
		// at 30.0 s.
		Engine.Run(7.3f);
		Assert.True(Timer.animwarntext.activeSelf);
		Engine.Run(0.3f);
		Assert.False(Timer.animwarntext.activeSelf);
		Assert.Equal("22", Timer.animtime.text);
		Engine.Run(22.2f);
		Assert.True(Timer.beebutton.activeSelf && Timer.animpanel.activeSelf);
		Engine.Run(0.2f);
		Assert.False(Timer.beebutton.activeSelf || Timer.animpanel.activeSelf);
		// The monkey danced once, somewhere between 115 and 110 s left.
		Assert.Equal(new[] { "monkeydance" }, Timer.monkey.played);
	}

	[Fact]
	public void PowerBeeComesOnceAndWhenCaughtBringsTheNormalBeeBack()
	{
		Load("Level1");
		// Power mode turns the side walls into triggers and hides both bow-string lines. Both are
		// checked again when the power bee is caught.
		var walls = Timer.sidecol.Select(w => w.GetComponent<BoxCollider2D>()).ToArray();
		var bands = Enumerable.Range(0, 2).Select(i => Timer.bowstring.transform.GetChild(i).GetComponent<LineRenderer>()).ToArray();
		Timer.addPowerbee();
		Assert.True(walls.All(w => w.isTrigger) && Timer.dummyPower.activeSelf);
		Assert.DoesNotContain(bands, b => b.enabled);
		Assert.Equal(("beebow", "powerbee"), (Timer.beebow.currentState, Timer.powerbeebow.currentState));
		// The valid power bee appears between 1.00 and 1.04 s after addPowerbee, replacing the
		// dummy.
		Engine.Run(1f);
		Assert.False(Timer.validPower.activeSelf);
		Engine.Run(0.04f);
		Assert.True(Timer.validPower.activeSelf);
		Assert.False(Timer.dummyPower.activeSelf || Timer.validBee.activeSelf);
		// A second call opens the video panel instead of a second power bee.
		Timer.addPowerbee();
		Assert.True(Timer.PowerBeeVideoPanel.activeSelf);

		var side = SideCollider.Instance;
		// The normal bee touching the side changes nothing. Only the power bee's collider ends
		// power mode, which restores the walls, the normal bee and the bows' "in" states.
		side.SendMessage("OnTriggerEnter2D", BowScript.Instance.bee.GetComponent<Collider2D>());
		Assert.True(walls[0].isTrigger);
		var power = Timer.validPower;
		side.SendMessage("OnTriggerEnter2D", power.AddComponent<CircleCollider2D>());
		Assert.False(walls.Any(w => w.isTrigger) || Timer.power);
		Assert.True(Timer.validBee.activeSelf && side.btnainm && StoreAndRetrieve.one_comp);
		Assert.Equal(("beebowin", "powerbeein"), (Timer.beebow.currentState, Timer.powerbeebow.currentState));
		// About a second later the power bee is destroyed and both string lines are drawn again.
		Engine.Run(1.04f);
		Assert.True(power == null && bands.All(b => b.enabled));
	}

	[Fact]
	public void MonkeyHitInPowerModeReversesTheMonkeyAndBringsTheNormalBeeBack()
	{
		Load("Level1");
		var monkey = Obj("monkey").AddComponent<BoxCollider2D>();
		// Outside power mode a monkey hit plays no reverse. After addPowerbee and the 1.04 s wait,
		// the same hit reverses it and ends power mode.
		Hit(monkey);
		Assert.DoesNotContain("reversemonkey", Timer.monkey.played);
		Timer.addPowerbee();
		Engine.Run(1.04f);
		Hit(monkey);
		Assert.Equal("reversemonkey", Timer.monkey.currentState);
		Assert.False(Timer.sidecol[0].GetComponent<BoxCollider2D>().isTrigger || Timer.validPower.activeSelf);
		Assert.True(Timer.validBee.activeSelf);
	}

	[Fact]
	public void PowerBeeSplashLightsTheCurrentRopeOnceThenDestroysItAndGoesBackToTheNormalBow()
	{
		var bee = Build(() =>
		{
			var p = Add<PowerBee>("PowerBeeCtrl");
			p.powerBow = Obj("PowerBow");
			p.normalBow = Obj("NormalBow");
			p.ropes = new[] { Add<Animator>("Rope0").gameObject, Add<Animator>("Rope1").gameObject };
			return p;
		});
		Engine.Frame();
		// w_rope picks the rope that is lit, here the second.
		StoreAndRetrieve.w_rope = 1;
		bee.AddPower();
		Assert.True(bee.getpower && bee.powerBow.activeSelf && !bee.normalBow.activeSelf);
		var rope = bee.ropes[1];
		bee.splash();
		// The second splash adds no second light. The lit rope alone is destroyed between 0.88 and
		// 0.92 s later, when the normal bow returns.
		bee.splash();
		Assert.Equal(new[] { "light" }, rope.GetComponent<Animator>().played);
		Engine.Run(0.88f);
		Assert.True(rope != null);
		Engine.Run(0.04f);
		Assert.True(rope == null && bee.ropes[0] != null && bee.normalBow.activeSelf);
		Assert.False(bee.getpower || bee.powerBow.activeSelf);
	}

	[Fact]
	public void TimerCreateNewRopeClonesAPrefabAtNewInsAndSlidesItTowardTheTimer()
	{
		Load("Level1");
		Timer.createNewRope();
		var rope = Timer.parentGameObject.GetChild(0);
		// The asserts accept a clone of any one of the three prefabs.
		Assert.Contains(rope.name, new[] { "RopePrefab0(Clone)", "RopePrefab1(Clone)", "RopePrefab2(Clone)" });
		Assert.True(rope.gameObject.activeInHierarchy);
		Assert.Equal(new Vector3(0, 40, 0), rope.position);
		Engine.Frame();
		// Each frame it covers deltaTime * 0.75 of what is left of the way to the timer at (0, -25).
		Assert.Equal(40 - 65 * 0.015f, rope.position.y, 3);
		Engine.Run(3.3f);
		float y = rope.position.y;
		Engine.Run(1f);
		Assert.Equal(y, rope.position.y);
		// Each frame keeps 0.985 of what is left of the 65, so after n frames y is -25 + 65 *
		// 0.985^n. The rope stops after 162 to 164 such frames and then holds for the next second.
		Assert.InRange(y, -25 + 65 * Math.Pow(0.985, 164), -25 + 65 * Math.Pow(0.985, 162));
	}

	[Fact]
	public void NextRopeShiftsTheRopesToTheHeadAndPutsTheNewOneThere()
	{
		var next = Build(() =>
		{
			var n = Add<NextRope>("NextRope");
			n.nextrope = Enumerable.Range(0, 4).Select(i => Obj("Rope" + i, null, 0, 7 * i).transform).ToArray();
			n.prefrope = Obj("RopePrefab");
			n.newIns = Obj("NewRopePlace", null, 0, 28);
			n.parentGameObject = Obj("Ropes").transform;
			return n;
		});
		Engine.Frame();
		var (head, moved) = (next.nextrope[0], next.nextrope.Skip(1).ToArray());
		// The shift starts at the tail. In the first 2 s only the rope at 21 reaches 14, then 14
		// goes to 7 and 7 to 0, so three steps of 2 s each. After that the head is gone and the
		// clone at 28 fills nextrope[0].
		next.createNewRope();
		// Each step slides one rope 7 units onto the slot before it at 3.5 units a second.
		Engine.Run(2f);
		Assert.Equal(new[] { 7f, 14f, 14f }, moved.Select(r => r.position.y));
		Engine.Run(4.1f);
		Assert.Equal(new[] { 0f, 7f, 14f }, moved.Select(r => r.position.y));
		Assert.True(head == null && !next.ropenext);
		Assert.Equal("RopePrefab(Clone)", next.nextrope[0].name);
		Assert.Equal(new Vector3(0, 28, 0), next.nextrope[0].position);
		Assert.Same(next.parentGameObject, next.nextrope[0].parent);
	}

	// Walkers.

	[Fact]
	public void WalkerCrossesTheEmptySlotAndBitesToEndTheLevel()
	{
		Load("Level1");
		var walker = MoveScript.Instance;
		float nearWay2 = float.MaxValue, bite = 0;
		// Stops once the lose panel opens, keeping the walker's closest approach to way 2 and the
		// time the bite clip first played.
		for (int i = 0; i < 1500 && !ScoreUpdate.Instance.leafPan.activeSelf; i++)
		{
			Engine.Frame();
			nearWay2 = Math.Min(nearWay2, Vector3.Distance(walker.transform.position, walker.path1[2].position));
			if (bite == 0 && walker.ins.played.Contains("zombie1bite")) bite = Time.time;
		}
		Assert.True(nearWay2 <= 1f);
		Assert.True(Vector3.Distance(walker.transform.position, walker.path1[3].position) <= 1f);
		// The panel opens 1.49 to 1.53 s after the bite.
		Assert.InRange(Time.time - bite, 1.49f, 1.53f);
		Assert.True(ScoreUpdate.Instance.leafPan.activeSelf);
		Assert.Equal("Sorry! You Didn't Completed This Level", ScoreUpdate.Instance.status.text);
	}

	[Fact]
	public void WalkerWithoutPhitWalksBackToItsFirstWaypointAndFallsWhenTheBeeHitsIt()
	{
		Load("Level1");
		var walker = MoveScript.Instance;
		// With phit cleared, reaching the last waypoint does not end the level, and the walker
		// turns back toward way 0.
		walker.phit = false;
		var way0 = walker.path1[0].position;
		RunUntil(() => walker.wayId == 3);
		RunUntil(() => walker.wayId == 0);
		float away = Vector3.Distance(walker.transform.position, way0);
		Engine.Run(1f);
		// It walks back at 1.5 units a second.
		Assert.Equal(away - 1.5f, Vector3.Distance(walker.transform.position, way0), 2);

		// The bee's hit plays zombie1die and makes it fall: dynamic with gravity 4.5, more than 20
		// units in a second, and it stops following its path.
		walker.SendMessage("OnTriggerEnter2D", BowScript.Instance.bee.GetComponent<Collider2D>());
		var body = walker.GetComponent<Rigidbody2D>();
		Assert.Equal("zombie1die", walker.ins.currentState);
		Assert.Equal((RigidbodyType2D.Dynamic, 4.5f), (body.bodyType, body.gravityScale));
		float y = walker.transform.position.y;
		Engine.Run(1f);
		Assert.False(walker.go_rope);
		Assert.True(walker.transform.position.y < y - 20);
		Assert.False(ScoreUpdate.Instance.leafPan.activeSelf);
	}

	[Fact]
	public void DroppingsFallOnToShotAndEndTheLevelUnlessTheBeeHitsTheParrotFirst()
	{
		Load("Level1");
		// Parrot10 sits at (0, 20) with its dropping at (0, 10). The other parrot is on a
		// kinematic perch at (5, 20), and its 13 waypoints are one point, so it has nowhere to go.
		var (parrot10, parrot) = Build(() =>
		{
			var target = Obj("Fruit");
			var m = Add<MoveScript10>("Parrot10", null, 0, 20);
			m.pshit = Add<Animator>("Dropping10", null, 0, 10).gameObject;
			var perch = Add<Rigidbody2D>("Parrot", null, 5, 20);
			perch.isKinematic = true;
			var s = perch.gameObject.AddComponent<SecondMoveScript>();
			s.ins = s.gameObject.AddComponent<Animator>();
			s.pshit = Add<Animator>("Dropping").gameObject;
			s.path1 = Enumerable.Repeat(Obj("Perch", null, 5, 10).transform, 13).ToArray();
			s.to_shot = m.to_shot = target;
			s.shot = m.shot = true;
			return (m, s);
		});
		Engine.Frame();
		// One frame drops Parrot10's dropping from 10 to 9.
		Assert.Equal(9f, parrot10.pshit.transform.position.y, 4);
		// Hitting the parrot sets the static hite, hides its dropping, which then stays where it
		// is, and makes the parrot fall from rest with gravity 3.
		parrot.SendMessage("OnTriggerEnter2D", BowScript.Instance.bee.GetComponent<Collider2D>());
		var body = parrot.GetComponent<Rigidbody2D>();
		Assert.True(SecondMoveScript.hite);
		Assert.False(parrot.pshit.activeSelf);
		Assert.Equal((RigidbodyType2D.Dynamic, 3f, Vector2.zero), (body.bodyType, body.gravityScale, body.velocity));
		var held = parrot.pshit.transform.position;
		// Parrot10 was not hit, so its dropping reaches the fruit at the origin and plays
		// parrotshit. The level ends 0.66 to 0.72 s later.
		RunUntil(() => !parrot10.shot);
		Assert.Equal(Vector3.zero, parrot10.pshit.transform.position);
		Assert.Equal("parrotshit", parrot10.pshit.GetComponent<Animator>().currentState);
		Assert.Equal(held, parrot.pshit.transform.position);
		Engine.Run(0.66f);
		Assert.False(ScoreUpdate.Instance.leafPan.activeSelf);
		Engine.Run(0.06f);
		Assert.True(ScoreUpdate.Instance.leafPan.activeSelf);
	}

	[Fact]
	public void WalkersAtThePathEndJumpOrWalkBackToTheFirstWaypoint()
	{
		Load("Level1");
		var path = Path(0, 0, 10, 0);
		// All start at the end of a two-point path. set_p makes the first RotateEnemy4 jump to way
		// 0 like MoveScript7 and MoveScript12, while the second RotateEnemy4, RotateEnemy3 and
		// MoveScript10 stay at x 10 to walk back.
		var walkers = Build(() => new MonoBehaviour[] { Walker<MoveScript7>(path, 1), Walker<MoveScript12>(path, 1), Walker<RotateEnemy4>(path, 1),
			Walker<RotateEnemy4>(path, 1), Walker<RotateEnemy3>(path, 1), Walker<MoveScript10>(path, 1) });
		((RotateEnemy4)walkers[2]).set_p = true;
		Engine.Frame();
		Assert.Equal(new[] { 0f, 0f, 0f, 10f, 10f, 10f }, walkers.Select(w => w.transform.position.x));
		Assert.All(walkers, w => Assert.Equal(0, Get<int>(w, "wayId")));
		// MoveScript12 rests 0.2 s after its jump.
		var m12 = (MoveScript12)walkers[1];
		Assert.False(m12.go_rope);
		Engine.Run(0.2f);
		Assert.True(m12.go_rope);
		// Walking back at speed 1, MoveScript10 covers 0.2 units in 0.2 s.
		Assert.Equal(9.8f, walkers[5].transform.position.x, 3);
	}

	[Fact]
	public void ClockHandsFollowTheDeviceClockWhileAnimationsRunAndMoveScript12WalksThroughAPause()
	{
		Load("Level1");
		var path = Path(0, 0, 10, 0);
		var (re3, re4, m12) = Build(() => (Walker<RotateEnemy3>(path, 0), Walker<RotateEnemy4>(path, 0), Walker<MoveScript12>(path, 0)));
		// A small factor keeps the angle near zero. The hand turns back by the day's seconds times
		// 0.001 degrees, which eulerAngles reports as 360 minus that.
		re3.secondsToDegrees = re4.secondsToDegrees = 0.001f;
		Engine.Frame();
		float expected = 360f - (float)DateTime.Now.TimeOfDay.TotalSeconds * 0.001f;
		Assert.Equal(expected, re3.seconds.localRotation.eulerAngles.z, 2);
		Assert.Equal(expected, re4.seconds.localRotation.eulerAngles.z, 2);

		// Under a pause RotateEnemy3 holds both its hand and its position, while MoveScript12
		// keeps walking, 0.5 units in 0.5 s.
		AnimationDetector.Instance.PauseAnim();
		re3.seconds.localRotation = Quaternion.identity;
		float x3 = re3.transform.position.x, x12 = m12.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(Quaternion.identity, re3.seconds.localRotation);
		Assert.Equal(x3, re3.transform.position.x);
		Assert.Equal(x12 + 0.5f, m12.transform.position.x, 3);
	}

	[Fact]
	public void MoveScript10CrossesAnEmptySlotTurnedAsTheSlotItHeadsTo()
	{
		Load("Level1");
		var walker = Build(() =>
		{
			// Way 0 is at the origin, way 1 is empty and way 2 at (0, -4) is turned 30 degrees.
			var p = Path(0, 0, 0, 0, 0, -4);
			p[1] = null;
			p[2].rotation = Quaternion.Euler(0, 0, 30);
			return Walker<MoveScript10>(p, 0);
		});
		Engine.Run(0.04f);
		Assert.True(walker.go_rope);
		Assert.Equal(2, walker.wayId);
		Assert.Equal(30f, walker.transform.eulerAngles.z, 3);
		Engine.Run(2f);
		// Within two frames it skips the empty slot and takes way 2's turn. The next 2 s at speed
		// 1 bring it to -2.02, one frame's step past 2.
		Assert.Equal(-2.02f, walker.transform.position.y, 3);
	}

	[Theory]
	[InlineData(typeof(MoveScript))]
	[InlineData(typeof(MoveScript7))]
	[InlineData(typeof(MoveScript8))]
	[InlineData(typeof(MoveScript9))]
	[InlineData(typeof(MoveScript10))]
	[InlineData(typeof(MoveScript11))]
	[InlineData(typeof(MoveScript12))]
	public void WalkersCrossTwoEmptySlotsAndALaterGapToTheirLastWaypoint(Type type)
	{
		// Slots 1 and 2 are empty, then slot 5; the last waypoint lies off the line the others make.
		Load("Level1");
		// Waypoints: 0 to 2 at the origin, 3 at (0, -3), 4 at (0, -5), 5 at the origin and 6 at
		// (4, -5). Slots 1, 2 and 5 are then emptied.
		var path = Path(0, 0, 0, 0, 0, 0, 0, -3, 0, -5, 0, 0, 4, -5);
		path[1] = path[2] = path[5] = null;
		var walker = Build(() =>
		{
			// Walker is private and generic, so it is called through reflection with the type
			// under test.
			var w = (MonoBehaviour)typeof(MovingPartsTests).GetMethod(nameof(Walker), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
				.MakeGenericMethod(type).Invoke(null, new object[] { path, 0, null });
			if (type.GetField("rot") != null) Set(w, "rot", Obj("Rot", w.transform));
			if (w is MoveScript m) m.shot = true;
			return w;
		});
		// Passes once the walker is within one unit of way 6; otherwise RunUntil fails after 3000
		// frames.
		RunUntil(() => Vector3.Distance(walker.transform.position, path[6].position) <= 1f);
	}

	[Fact]
	public void RotateEnemyAtItsPathEndPlaysTheEyeballClipOnTheEyeballAndSendsRotateEnemy1()
	{
		Load("Level1");
		var (enemy, next) = Build(() =>
		{
			var p = Path(0, 0, 10, 0);
			// The RotateEnemy starts at the path end with itemf set. The RotateEnemy1 waits at way
			// 0 with go_rope cleared, so the test sees the first one start it.
			var e = Walker<RotateEnemy>(p, 1);
			e.itemf = true;
			var n = Walker<RotateEnemy1>(p, 0);
			n.go_rope = false;
			return (e, n);
		});
		Engine.Frame();
		// At the end it plays eyeball then eyeball1 on its eyeBall animator, leaves eyeLid on
		// eyelid, restarts at way 0 and starts the RotateEnemy1.
		Assert.Equal(new[] { "eyeball", "eyeball1" }, enemy.eyeBall.played);
		Assert.Equal("eyelid", enemy.eyeLid.currentState);
		Assert.Equal(0, enemy.wayId);
		Assert.True(next.go_rope);
	}

	[Fact]
	public void Level24FlyTwoArrivingAt11HeadsFor33AndFlyThreeArrivingAt34For11()
	{
		Engine.RegisterScene("Level24", () =>
		{
			Obj("Store").AddComponent<StoreAndRetrieve>();
			Obj("Bow").AddComponent<BowScript>().b = new GameObject[0];
			// Of 35 slots only 11, 33 and 34 are filled: Fly (2) starts on 11 and Fly (3) on 34.
			var path = new Transform[35];
			(path[11], path[33], path[34]) = (Obj("Way11").transform, Obj("Way33", null, 0, 20).transform, Obj("Way34", null, 20, 20).transform);
			Walker<RotateEnemy3>(path, 11, "Fly (2)");
			Walker<RotateEnemy3>(path, 34, "Fly (3)");
		});
		Load("Level24");
		var flies = UnityEngine.Object.FindObjectsOfType<RotateEnemy3>().OrderBy(f => f.name).ToArray();
		// Sorted by name, Fly (2) heads for 33 and Fly (3) for 11.
		Assert.Equal(new[] { 33, 11 }, flies.Select(f => f.wayId));
		// The load takes the first frame: then three frames at 1 unit a second toward Way33, straight up.
		Assert.Equal((0f, 0.06f), (flies[0].transform.position.x, (float)Math.Round(flies[0].transform.position.y, 4)));
	}

	[Fact]
	public void RotateEnemiesCrossEmptySlotsToTheFirstFilledSlotAfterThemAndWalkThePathInOrder()
	{
		Load("Level1");
		// Two empty slots, then a gap before 5 while 6 lies within reach of the walker arriving at 3,
		// then an empty last slot.
		var path = Path(0, 0, 0, 0, 0, 0, 3, 0, 0, 0, 6, 0, 2.5f, 0, 0, 0);
		path[1] = path[2] = path[4] = path[7] = null;
		var walkers = Build(() => new MonoBehaviour[] { Walker<RotateEnemy>(path, 0), Walker<RotateEnemy1>(path, 0),
			Walker<RotateEnemy2>(path, 0), Walker<RotateEnemy3>(path, 0), Walker<RotateEnemy4>(path, 0) });
		// Each list records the wayIds one walker takes, starting from 0.
		var seen = walkers.Select(w => new System.Collections.Generic.List<int> { 0 }).ToArray();
		RunUntil(() =>
		{
			// A change is recorded until the list is back at 0 after leaving it, so each list
			// holds exactly one lap.
			for (int k = 0; k < walkers.Length; k++)
				if (seen[k].Count == 1 || seen[k].Last() != 0)
					if (Get<int>(walkers[k], "wayId") != seen[k].Last()) seen[k].Add(Get<int>(walkers[k], "wayId"));
			return seen.All(s => s.Count > 1 && s.Last() == 0);
		});
		// Every RotateEnemy passes every slot in order, the empty ones too, and goes back to 0
		// after slot 7.
		Assert.All(seen, s => Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 0 }, s));
	}

	[Fact]
	public void ParrotHeadsForTheExitAfterItsStopAndRepeatParrotFindsItsWaypointsAgain()
	{
		Load("Level1");
		// Thirteen waypoints along y 10, at x 0 to 12.
		var path = Path(Enumerable.Range(0, 13).SelectMany(i => new float[] { i, 10 }).ToArray());
		var parrot = Build(() =>
		{
			// A copy of the array, so path keeps the original waypoints to compare with after the
			// parrot swaps one for the exit.
			var s = Walker<SecondMoveScript>((Transform[])path.Clone(), 0);
			s.pshit = Add<Animator>("Dropping").gameObject;
			s.outsc = Obj("Exit", null, 0, 30).transform;
			return s;
		});
		// Runs until the parrot heads for the slot after w_fruit, which by then holds the exit.
		RunUntil(() => parrot.wayId == parrot.w_fruit + 1);
		Assert.Same(parrot.outsc, parrot.path1[parrot.wayId]);
		parrot.RepeatParrot();
		// RepeatParrot restores every original waypoint and moves the dropping to the parrot's
		// current one.
		Assert.Equal(path.Select(t => t.name), parrot.path1.Select(t => t.name));
		Assert.Equal(path[parrot.wayId].position, parrot.pshit.transform.position);
	}

	// Pendulums, cages, knots, chains, parrots.

	[Fact]
	public void CageLockHitsDownToZeroReleaseThePendulumCage()
	{
		var (pen, bees, perch) = Build(() =>
		{
			// A scene of its own: a score panel, a perch with a parrot child, two bees whose
			// DetectTrigger knows that parrot, and a pendulum whose lock takes two hits.
			Obj("Store").AddComponent<StoreAndRetrieve>();
			Obj("Bow").AddComponent<BowScript>().b = new GameObject[0];
			var score = Add<ScoreUpdate>("Score");
			Set(score, "bee_current_score", Add<Text>("ScoreText"));
			score.bgsnd = Add<AudioSource>("Music");
			score.sidecol = new BoxCollider2D[0];
			var perch = Add<Animator>("Perch");
			var parrot = Obj("Parrot", perch.transform);
			var bees = new[] { Obj("Bee"), Obj("Bee") };
			foreach (var b in bees) b.AddComponent<DetectTrigger>().parrot = new[] { parrot };
			var p = Add<Pendulum>("Pendulum", null, 0, 10);
			CageParts(p);
			p.h_lock = 2;
			p.grouprope = new[] { Obj("GroupRope0"), Obj("GroupRope1") };
			p.eye = new Animator[0];
			p.body = Add<Animator>("Body");
			return (p, bees, perch);
		});
		Engine.Frame();
		var lockHit = pen.circlerop.GetComponent<Collider2D>();
		// The first hit only counts down: h_lock 1, the lock at sorting order 9, its knot dynamic
		// with gravity 5, and the perch stopped with its parrot hidden. Half a second later the
		// cage has not moved.
		bees[0].SendMessage("OnTriggerEnter2D", lockHit);
		var knot = pen.circlerop.GetComponentInParent<Rigidbody2D>();
		Assert.Equal((1, 9, RigidbodyType2D.Dynamic, 5f), (pen.h_lock, pen.circlerop.GetComponent<SpriteRenderer>().sortingOrder, knot.bodyType, knot.gravityScale));
		Assert.False(perch.enabled || perch.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(0, 5, 0), pen.cage.transform.position);

		// The second hit brings h_lock to 0 and releases the cage. The group ropes are destroyed,
		// the cage turns 90 degrees, the rope and the ball's shine fade out and ropeblast plays.
		// The cage then slides toward its target: 0.8 of the 8 units after one frame, all of them
		// within 0.2 s.
		bees[1].SendMessage("OnTriggerEnter2D", lockHit);
		Engine.Frame();
		Assert.True(pen.det && pen.grouprope.All(r => r == null));
		Assert.Equal(0.8f, pen.cage.transform.position.x, 3);
		Assert.Equal(90f, pen.cage.transform.eulerAngles.z, 3);
		Assert.Equal(0f, pen.rope.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0f, pen.cageBall.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
		Assert.Equal("ropeblast", pen.cagerope.currentState);
		Engine.Run(0.2f);
		Assert.Equal(pen.c_tobj.transform.position, pen.cage.transform.position);
	}

	[Fact]
	public void CageCatchesTheBeeItselfAndNotItsClone()
	{
		var (cage, bee, clone) = Build(() =>
		{
			var b = Body("Bee", 0);
			// The clone is an Instantiate copy of the bee body, and only the original counts as
			// the bee.
			return (Add<DetectCollision>("Cage"), b, UnityEngine.Object.Instantiate(b));
		});
		bee.velocity = clone.velocity = new Vector2(4, 6);
		cage.SendMessage("OnTriggerEnter2D", clone.GetComponent<Collider2D>());
		cage.SendMessage("OnCollisionEnter2D", new Collision2D(clone.gameObject));
		Assert.False(cage.cagehit);
		Assert.Equal(new Vector2(4, 6), clone.velocity);
		Assert.Empty(clone.GetComponent<Animator>().played);
		// The bee sets cagehit, stops, gets gravity 3.5 and plays newdownfly; a later collision
		// stops it again.
		cage.SendMessage("OnTriggerEnter2D", bee.GetComponent<Collider2D>());
		Assert.True(cage.cagehit);
		Assert.Equal((Vector2.zero, 3.5f, "newdownfly"), (bee.velocity, bee.gravityScale, bee.GetComponent<Animator>().currentState));
		bee.velocity = new Vector2(4, 6);
		cage.SendMessage("OnCollisionEnter2D", new Collision2D(bee.gameObject));
		Assert.Equal(Vector2.zero, bee.velocity);
	}

	[Fact]
	public void KnotThrowsLeftOrRightOfItselfAndEveryThirdHitHeavy()
	{
		// The knot is at x 2: Left at 0.5 lies left of it, Right at 3 to its right, and the
		// Zombie-tagged body at 0.
		var (knot, left, right, zombie) = Build(() => (Add<KnotDetection>("Knot", null, 2, 5), Body("Left", 0.5f), Body("Right", 3), Body("Zombie", 0, "Zombie")));
		void Throw(Rigidbody2D b) => knot.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
		// A normal throw sends a body 28 left or 32 right and 5 up. The zombie is not thrown and
		// not counted, so the second throw of Left is the third hit and goes heavy: (-55, -75),
		// gravity 4, mass 2. The next throw is normal again.
		Throw(left);
		Assert.Equal(new Vector2(-28, 5), left.velocity);
		Assert.True(StoreAndRetrieve.zom);
		Throw(zombie);
		Assert.Equal(Vector2.zero, zombie.velocity);
		Throw(right);
		Assert.Equal(new Vector2(32, 5), right.velocity);
		Throw(left);
		Assert.Equal((new Vector2(-55, -75), 4f, 2f), (left.velocity, left.gravityScale, left.mass));
		Throw(right);
		Assert.Equal((new Vector2(32, 5), 1f), (right.velocity, right.gravityScale));
		// A zombie colliding with the knot is sent straight down at 75.5.
		knot.SendMessage("OnCollisionEnter2D", new Collision2D(zombie.gameObject));
		Assert.Equal(new Vector2(0, -75.5f), zombie.velocity);
	}

	[Fact]
	public void RopeColliderStopsWhatEntersAndDropsTheBee()
	{
		Load("Level1");
		var bee = BowScript.Instance.bee.GetComponent<Rigidbody2D>();
		var (rope, fruitCollider, fruit, zombie) = Build(() =>
		{
			var r = Add<Rigidbody2D>("RopeCollider").gameObject.AddComponent<RopeCollider>();
			r.fruitscol = new[] { Add<PolygonCollider2D>("FruitCollider") };
			return (r, r.fruitscol[0], Body("Apple", 0), Body("Zombie", 0, "Zombie"));
		});
		Assert.False(fruitCollider.enabled);
		foreach (var b in new[] { fruit, zombie, bee }) b.velocity = new Vector2(3, 4);
		// A fruit entering is stopped and a Zombie-tagged body is not, and neither sets touched.
		// The bee is stopped, gets gravity 6, plays newdownfly and sets touched.
		rope.SendMessage("OnTriggerEnter2D", fruit.GetComponent<Collider2D>());
		rope.SendMessage("OnTriggerEnter2D", zombie.GetComponent<Collider2D>());
		Assert.Equal((Vector2.zero, new Vector2(3, 4), false), (fruit.velocity, zombie.velocity, rope.touched));
		rope.SendMessage("OnTriggerEnter2D", bee.GetComponent<Collider2D>());
		Assert.Equal((Vector2.zero, 6f, true), (bee.velocity, bee.gravityScale, rope.touched));
		Assert.Equal("newdownfly", bee.GetComponent<Animator>().currentState);
	}

	[Fact]
	public void ChainContactChoosesTheLinkThatIsCutAndItsNeighboursTilt()
	{
		var (chain, detector) = Build(() =>
		{
			var t = Add<Test>("Chain");
			t.chainset = Enumerable.Range(0, 6).Select(i => Obj("Link" + i)).ToList();
			var d = Add<ChainDetector>("ChainDetector");
			d.id = 1;
			return (t, d);
		});
		Engine.Frame();
		var links = chain.chainset;
		// rr with a contact on link 2, then right on the next frame, hides link 2 and tilts link 3
		// to 210 and link 1 to 275; right is cleared afterwards.
		chain.rr = true;
		chain.SendMessage("OnTriggerEnter2D", links[2].AddComponent<BoxCollider2D>());
		chain.right = true;
		Engine.Frame();
		Assert.False(links[2].activeSelf);
		Assert.False(chain.right);
		Assert.Equal(210f, links[3].transform.eulerAngles.z, 2);
		Assert.Equal(275f, links[1].transform.eulerAngles.z, 2);
		// cc with link 4, then center, hides link 4, stores 4 in w_id and tilts link 3 to 230 and
		// link 5 to 340.
		chain.cc = true;
		chain.SendMessage("OnTriggerEnter2D", links[4].AddComponent<BoxCollider2D>());
		chain.center = true;
		Engine.Frame();
		Assert.Equal(4, StoreAndRetrieve.w_id);
		Assert.False(links[4].activeSelf);
		Assert.Equal(230f, links[3].transform.eulerAngles.z, 2);
		Assert.Equal(340f, links[5].transform.eulerAngles.z, 2);
		// ChainDetector hides the link of its id on every frame while right is set.
		detector.right = true;
		Engine.Frame();
		links[1].SetActive(true);
		Engine.Frame();
		Assert.False(links[1].activeSelf);
		Assert.True(links[0].activeSelf);
	}

	[Fact]
	public void PausedAnimationsFreezeTheTailAndTheParrotAnimators()
	{
		Load("Level1");
		var (tail, parrots) = Build(() =>
		{
			var t = Add<OrangeTail>("Tail");
			Set(t, "_angle", 30f);
			var a = Add<Level13Anim>("Parrots");
			var a1 = Add<Level13Anim1>("Parrots1");
			a.ani_obj = new[] { Add<Animator>("Parrot") };
			a1.ani_obj = new[] { Add<Animator>("Parrot1") };
			return (t, new[] { a.ani_obj[0], a1.ani_obj[0] });
		});
		Engine.Frame();
		// From 30 the tail swings to -30 (330) on the first frame and is back at 30 after 3.12 s
		// more.
		Assert.Equal(330f, tail.transform.eulerAngles.z, 1);
		Engine.Run(3.12f);
		Assert.Equal(30f, tail.transform.eulerAngles.z, 1);
		// The pause holds the tail and sets both parrot animators' speed to 0. By 5.1 s both run
		// at speed 1 again and the tail has moved.
		AnimationDetector.Instance.PauseAnim();
		var held = tail.transform.rotation;
		Engine.Run(1f);
		Assert.Equal(held, tail.transform.rotation);
		Assert.All(parrots, p => Assert.Equal(0f, p.speed));
		Engine.Run(4.1f);
		Assert.All(parrots, p => Assert.Equal(1f, p.speed));
		Assert.NotEqual(held, tail.transform.rotation);
	}

	[Fact]
	public void ParrotLoopRestartsWhenTheHelpClipEndsAndWaitsThroughAPause()
	{
		Load("Level1");
		var parrot = Build(() =>
		{
			var p = Add<Level13Anim2>("parrot_par_0");
			var help = Add<Animator>("Help");
			// The help clip lasts 2 s.
			help.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "help", length = 2 } } };
			p.ani_obj = new[] { Add<Animator>("Call"), help };
			p.par_audio = Add<AudioSource>("ParrotAudio");
			return p;
		});
		int Calls() => parrot.ani_obj[0].played.Count(s => s == "parrotsound");
		Engine.Frame();
		// The first call plays on the first frame. The second comes between 3.1 and 3.4 s, after
		// help has played with the audio silent.
		Assert.Equal(1, Calls());
		Engine.Run(1.3f);
		Assert.Equal("help", parrot.ani_obj[1].currentState);
		Assert.False(parrot.par_audio.isPlaying);
		Engine.Run(1.8f);
		Assert.Equal(1, Calls());
		Engine.Run(0.3f);
		Assert.True(Calls() == 2 && parrot.par_audio.isPlaying);
		Engine.Run(1.3f);
		// Pausing at 4.7 s holds the loop, so the third call comes only between 9.2 and 9.8 s.
		AnimationDetector.Instance.PauseAnim();
		Engine.Run(4.5f);
		Assert.Equal(2, Calls());
		Engine.Run(0.6f);
		Assert.Equal(3, Calls());
	}

	[Fact]
	public void Level16RestartsTheStarClipOnEveryAnimatorOfBothLoops()
	{
		Animator Star(string name)
		{
			var a = Add<Animator>(name);
			// Each star animator carries a one-second staranim clip.
			a.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "staranim", length = 1 } } };
			return a;
		}
		Engine.RegisterScene("Level16", () =>
		{
			Obj("Store").AddComponent<StoreAndRetrieve>();
			Add<Level13Anim>("Stars").ani_obj = new[] { Star("Star0"), Star("Star1") };
			Add<Level13Anim1>("Stars1").ani_obj = new[] { Star("Star2"), Star("Star3") };
		});
		Load("Level16");
		Engine.Run(1.1f);
		// By 1.1 s every animator in both loops has played staranim twice: on start, and again
		// when the one-second clip ended.
		Assert.All(UnityEngine.Object.FindObjectsOfType<Animator>(), a => Assert.Equal(2, a.played.Count(s => s == "staranim")));
	}

	[Fact]
	public void SecondPendulumReleasesOnlyAfterItsCageIsHitAndPendulum1SwingsThroughAPause()
	{
		Load("Level1");
		var (second, catcher, swinging, held) = Build(() =>
		{
			var sp = Add<SecondPendulum>("SecondPendulum");
			CageParts(sp);
			sp.h_lock = 1;
			sp.cagerot = true;
			var p1 = Add<Pendulum1>("Pendulum1");
			var p = Add<Pendulum>("Pendulum");
			p1.eye = p.eye = new Animator[0];
			p.body = Add<Animator>("Body");
			return (sp, Add<DetectCollision1>("CatchCage"), p1, p);
		});
		Engine.Frame();
		// With h_lock 1, LockAnim releases at once and sets det, but the cage waits: 2 s later it
		// has not moved.
		second.LockAnim();
		Assert.True(second.det);
		Engine.Run(2f);
		Assert.Equal(new Vector3(0, 5, 0), second.cage.transform.position);
		// Once the bee hits the catcher, the cage waits 1.4 to 1.6 s, then starts right, turned 90
		// degrees, and reaches its target within 2 s more; by then cageHit is clear.
		catcher.SendMessage("OnTriggerEnter2D", BowScript.Instance.bee.GetComponent<Collider2D>());
		Engine.Run(1.4f);
		Assert.Equal(new Vector3(0, 5, 0), second.cage.transform.position);
		Engine.Run(0.2f);
		Assert.True(second.cage.transform.position.x > 0);
		Assert.Equal(90f, second.cage.transform.eulerAngles.z, 3);
		Engine.Run(2f);
		Assert.Equal(second.c_tobj.transform.position, second.cage.transform.position);
		Assert.False(catcher.cageHit);

		// Under a pause Pendulum1 keeps swinging while Pendulum holds still.
		AnimationDetector.Instance.PauseAnim();
		var (r1, r) = (swinging.transform.rotation, held.transform.rotation);
		Engine.Run(0.5f);
		Assert.NotEqual(r1, swinging.transform.rotation);
		Assert.Equal(r, held.transform.rotation);
	}
}
