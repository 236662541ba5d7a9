using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : GameTest
{
	static readonly Vector3 Catapult = new Vector3(0, -15, 0);

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f) =>
		Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");

	/// <summary>Presses the bee on the bow, moves the pointer there and holds it a few frames.</summary>
	internal static GameObject Drag(Vector3 pointer)
	{
		GameObject bee = BowScript.Instance.bee;
		Input.mousePosition = bee.transform.position;
		bee.SendMessage("OnMouseDown");
		Input.mousePosition = pointer;
		Engine.Run(0.1f);
		return bee;
	}

	[Fact]
	public void ABeeDraggedPastTheStretchIsFlungCaughtAndTheNextBeeIsReadied()
	{
		Load("Level1");
		var body = BowScript.Instance.bee.GetComponent<Rigidbody2D>();
		var shoot = BowScript.Instance.bee.GetComponent<LetterShoot>();

		// Pointer 5 units down-left of the catapult: the bee is held 3 units out on that ray.
		GameObject bee = Drag(Catapult + new Vector3(-4, -3, 0));
		Near(Catapult + new Vector3(-2.4f, -1.8f, 0), bee.transform.position);
		Near(new Vector3(0.8f, 0.6f, 0), bee.transform.up);
		Assert.Equal(1, StoreAndRetrieve.turn);
		Near(bee.transform.position, shoot.leftline.GetPosition(1));
		Near(bee.transform.position, shoot.rightline.GetPosition(1));

		bee.SendMessage("OnMouseUp");
		var velocities = new List<Vector2>();
		for (int i = 0; i < 100 && bee.GetComponent<SpringJoint2D>() != null; i++)
		{
			Engine.Frame();
			velocities.Add(body.velocity);
		}
		Assert.True(bee.GetComponent<SpringJoint2D>() == null);
		Vector2 fastest = velocities.OrderBy(v => v.sqrMagnitude).Last();
		Near(fastest, body.velocity);
		Near(new Vector3(0.8f, 0.6f, 0), body.velocity.normalized);
		Vector3 from = bee.transform.position;
		Engine.Run(0.2f);
		Near(fastest, body.velocity);
		Near(from + (Vector3)(fastest * 0.2f), bee.transform.position);
		Assert.False(shoot.leftline.enabled);

		RegenrateStone.Instance.SendMessage("OnTriggerEnter2D", bee.GetComponent<Collider2D>());
		Assert.True(StoreAndRetrieve.one_comp);
		Assert.True(BowScript.Instance.sendb);
		Engine.Frame();
		Assert.True(bee == null);
		Assert.Same(BowScript.Instance.b[1], BowScript.Instance.bee);
		Assert.True(BowScript.Instance.bee.activeSelf);
		Assert.False(StoreAndRetrieve.one_comp);
		Assert.True(shoot.leftline.enabled && shoot.rightline.enabled);
	}

	[Fact]
	public void ADragWithinTheStretchHoldsTheBeeAtThePointerAndRecordsTheRightSide()
	{
		Load("Level1");
		GameObject bee = Drag(Catapult + new Vector3(1, -2, 0));
		Near(Catapult + new Vector3(1, -2, 0), bee.transform.position);
		Assert.Equal(2, StoreAndRetrieve.turn);
	}

	[Fact]
	public void NextAndBackStoneCycleTheBeeSpriteThroughZeroToTwentyFive()
	{
		Load("Level1");
		var shoot = BowScript.Instance.bee.GetComponent<LetterShoot>();
		var sprite = BowScript.Instance.bee.GetComponent<SpriteRenderer>();
		foreach (var (press, count) in new (System.Action, int)[] { (shoot.BackStone, 25), (shoot.NextStone, 0), (shoot.NextStone, 1), (shoot.BackStone, 0) })
		{
			press();
			Assert.Equal(count, StoreAndRetrieve.n_count);
			Assert.Equal("bee" + count, sprite.sprite.name);
		}
	}

	[Fact]
	public void TheLaserBouncesBetweenTwoWallTaggedBoxesUpToThreeHits()
	{
		Laser laser = null;
		Engine.Build(() =>
		{
			var bee = Scenes.Obj("Bee", null, 1, 2);
			laser = Scenes.Add<Laser>("Laser", bee.transform);
			laser.gameObject.AddComponent<LineRenderer>();
			laser.transform.rotation = Quaternion.Euler(0, 0, -45);
			laser.bee = bee;
			laser.laserDist = 10;
			foreach (float x in new[] { 6.5f, -0.5f })
			{
				var wall = Scenes.Obj("Wall", null, x, 0);
				wall.tag = "Wall";
				wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 40);
			}
		});
		Engine.Frame();

		// Up and right at 45° from (1, 2) onto the faces x = 6 and x = 0 in turn: (6, 7), (0, 13), (6, 19),
		// each hit 0.01 short of it and twice; the third hit ends the line.
		var line = laser.GetComponent<LineRenderer>();
		float h = System.MathF.Sqrt(0.5f);
		var expected = new List<Vector3> { new Vector3(1, 2, 0) };
		foreach (var (hit, dx) in new[] { (new Vector3(6, 7, 0), h), (new Vector3(0, 13, 0), -h), (new Vector3(6, 19, 0), h) })
			expected.AddRange(new[] { hit - new Vector3(dx, h, 0) * 0.01f, hit, hit });
		Assert.Equal(expected.Count, line.positionCount);
		for (int i = 0; i < expected.Count; i++) Near(expected[i], line.GetPosition(i));
	}

	/// <summary>Level1 with the aiming guide at the catapult, turned by the bee on the bow; on the Wall
	/// layer two walls whose inner faces are x = ±5, from y -20 to 5, and a roof 45 above the catapult
	/// that only a straight-up guide reaches. Returns the guide.</summary>
	static LaserReflection Guide()
	{
		Load("Level1");
		LaserReflection guide = null;
		Engine.Build(() =>
		{
			guide = Scenes.Add<LaserReflection>("Guide", null, Catapult.x, Catapult.y);
			guide.gameObject.AddComponent<LineRenderer>();
			guide.stone = BowScript.Instance.bee;
			guide.fixedobj = guide.stone.GetComponent<LetterShoot>().fixobj;
			guide.gun = guide.transform;
			guide.linePivot = Scenes.Obj("LinePivot", null, 1, 2).transform;
			guide.prefab = Scenes.Hidden("Segment");
			guide.prefab.AddComponent<SpriteRenderer>();
			guide.prefab.AddComponent<RectTransform>();
			foreach (int side in new[] { -1, 1 })
			{
				var wall = Scenes.Obj("GuideWall", null, 5.5f * side, -7.5f);
				wall.layer = LayerMask.NameToLayer("Wall");
				wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 25);
			}
			var roof = Scenes.Obj("Roof", null, 0, 30);
			roof.layer = LayerMask.NameToLayer("Wall");
			roof.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
		});
		return guide;
	}

	static List<GameObject> Segments(LaserReflection guide) =>
		guide.linePivot.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToList();

	/// <summary>The guide points from the bee to the catapult and findOppositePoint turns the ray back in x
	/// only, for laserLimit's three Wall hits at x = 5, -5, 5 (y given from the catapult): held straight
	/// left it aims sideways between the walls; held down-left on (-0.8, -0.6) it aims up-right.</summary>
	[Theory]
	[InlineData(-5, 0, 0, 0, 0)]
	[InlineData(-4, -3, 3.75f, 11.25f, 18.75f)]
	public void WhileDraggingTheGuideLaysASegmentPerLegBetweenWallsAndHidesOnRelease(float px, float py, float y1, float y2, float y3)
	{
		var guide = Guide();
		GameObject bee = Drag(Catapult + new Vector3(px, py, 0));

		var points = new[] { Catapult, Catapult + new Vector3(5, y1, 0), Catapult + new Vector3(-5, y2, 0), Catapult + new Vector3(5, y3, 0) };
		var segments = Segments(guide);
		Assert.Equal(3, segments.Count);
		for (int i = 0; i < 3; i++)
		{
			Assert.Same(guide.linePivot, segments[i].transform.parent);
			Assert.Equal((points[i + 1] - points[i]).magnitude, segments[i].GetComponent<RectTransform>().sizeDelta.y, 3);
			Near((points[i] + points[i + 1]) / 2, segments[i].transform.position);
		}
		Assert.True(guide.GetComponent<LineRenderer>().enabled);

		bee.SendMessage("OnMouseUp");
		Engine.Frame();
		Assert.False(guide.GetComponent<LineRenderer>().enabled);
	}

	[Fact]
	public void WhileTheBowIsClosedADragMovesNeitherTheBeeNorTheGuide()
	{
		var guide = Guide();
		StoreAndRetrieve.one_comp = true;
		GameObject bee = Drag(Catapult + new Vector3(-5, 0, 0));
		Near(Catapult, bee.transform.position);
		Assert.Empty(Segments(guide));
	}
}
