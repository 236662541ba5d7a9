// The host's part of Unity's scene files: the map scene "level" and the first level "Level1", built
// in code from the game's own components with the field values a scene sets. Art is blank.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// Registration order is build order, and the names here are the ones passed to
		// SceneManager.LoadScene; Engine.Build runs each builder and holds back every Awake until
		// it returns, so the fields set below are in place when the scripts wake.
		Engine.RegisterScene("level", Map);
		Engine.RegisterScene("Level1", Level1);
	}

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		// The parent is set without keeping world position, and the position is set after it, so x
		// and y are relative to the parent when one is given and world coordinates otherwise.
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	public static GameObject Hidden(string name, Transform parent = null)
	{
		var g = Obj(name, parent);
		// Engine.Awaken skips objects that are not active in the hierarchy, so scripts on a hidden
		// object, or under one, do not wake when the scene loads.
		g.SetActive(false);
		return g;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>Sets a serialized field, private ones too, as a scene file does.</summary>
	public static void Set(object target, string field, object value)
	{
		// A misspelled or missing field name makes GetField return null, and this line then throws
		// a NullReferenceException while the scene is being built.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static Sprite[] Sprites(int count, string name)
	{
		// The sprites are named by appending the index, so Sprites(3, "gold") gives gold0, gold1
		// and gold2.
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	/// <summary>The ads, Play Games and the shop, which both scenes hold.</summary>
	static void Services()
	{
		Obj("Ads").AddComponent<AngryBeesAds>();
		Obj("PlayGames").AddComponent<LBandAchieve>();
		Add<ShopPanel>("Shop").panel = Hidden("ShopPanel");
	}

	static SceneCtrl Controller()
	{
		var ctrl = Add<SceneCtrl>("SceneCtrl");
		ctrl.pause = Hidden("PausePanel");
		ctrl.star = Add<Animator>("Star");
		ctrl.star1 = Add<Animator>("Star1");
		ctrl.star2 = Add<Animator>("Star2");
		ctrl.diamond = Add<Animator>("Diamond");
		return ctrl;
	}

	static void Map()
	{
		Services();
		Controller();
		Obj("Store").AddComponent<Purchase>();
		Add<QuitApplication>("Quit").wait = Hidden("WaitPanel");
		var list = Obj("LevelList");
		var content = list.AddComponent<RectTransform>();
		var manager = Add<LevelManager>("LevelManager");
		manager.lev = list;
		manager.tail = Add<Animator>("Tail");
		Add<MiddleScrollRect>("Scroll").content = content;
		Sprite[] gold = Sprites(3, "gold");
		// Four buttons go under the list at y = -150, -300, -450 and -600. Each starts with
		// raycastTarget off, and Program counts a level as unlocked only when its Image reads
		// true.
		for (int i = 1; i <= 4; i++)
		{
			var button = Obj("Level" + i, list.transform, 0, -150 * i);
			button.AddComponent<Image>().raycastTarget = false;
			Hidden("Number", button.transform);
			var lockLevel = button.AddComponent<LevelLock>();
			// levelRequirement is set through Set, by reflection, because it is not public; the
			// button for level i requires i.
			Set(lockLevel, "levelRequirement", i);
			lockLevel.unlock = new Sprite { name = "unlocked" };
			lockLevel.gold = gold;
			lockLevel.how_many_star = Enumerable.Range(0, 3).Select(s => Add<Image>("StarSlot", button.transform)).ToArray();
		}
	}

	/// <summary>Rope 0 hangs straight above the bow; rope 1 hangs slanted to its right.</summary>
	public static Vector3 RopeDirection(int rope)
	{
		// The slanted direction is (0.25, 1, 0) scaled to length 1, about (0.243, 0.970), so that
		// rope leans roughly 14 degrees to the right of straight up.
		return rope == 0 ? Vector3.up : new Vector3(0.25f, 1, 0).normalized;
	}

	/// <summary>Level 1: two ropes of fourteen fruits above the bow, six bees, a walker that bites
	/// at the end of its path, two parrots, the round timer and the score panel.</summary>
	static void Level1()
	{
		Services();
		Obj("StoreAndRetrieve").AddComponent<StoreAndRetrieve>();
		Controller();

		// The walls stand at x = -12 and x = 12, each 1 wide and 60 tall; only the left one gets a
		// SideCollider.
		var walls = new[] { Obj("LeftWall", null, -12, 0), Obj("RightWall", null, 12, 0) };
		foreach (var wall in walls)
		{
			wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 60);
			wall.AddComponent<SpriteRenderer>();
		}
		walls[0].AddComponent<SideCollider>();

		var score = Add<ScoreUpdate>("ScorePanel");
		Set(score, "bee_total_score", Add<Text>("TotalScore"));
		Set(score, "bee_current_score", Add<Text>("CurrentScore"));
		Set(score, "bee_current_score1", Add<Text>("PanelScore"));
		Set(score, "ins_current_score", Add<Text>("InsectScore"));
		Set(score, "fruit_score", Add<Text>("FruitScore"));
		score.leafPan = Hidden("EndPanel");
		score.status = Add<Text>("Status", score.leafPan.transform);
		Hidden("Message", score.status.transform);
		score.w_sts = Add<Image>("WinLose", score.leafPan.transform);
		score.sts = Sprites(2, "status");
		score.addLife = Hidden("ExtraLifePanel");
		score.video_ad = Add<Image>("VideoFill", score.addLife.transform);
		score.video_ad.fillAmount = 0;
		score.extralife = Add<Text>("Lives");
		score.bgsnd = Add<AudioSource>("Music");
		// The same two wall colliders also go to LetterShoot.side_col below, there typed as
		// Collider2D.
		score.sidecol = walls.Select(w => w.GetComponent<BoxCollider2D>()).ToArray();
		score.balleffect = Hidden("Ball");
		score.balleffect1 = Hidden("Ball1");
		score.balleffect2 = Hidden("Ball2");
		score.ballPos = Obj("BallTarget", null, -8, 20);
		score.ballPos1 = Obj("BallTarget1", null, -7, 20);
		score.ballPos2 = Obj("BallTarget2", null, -6, 20);
		foreach (var ball in new[] { score.balleffect, score.balleffect1, score.balleffect2 }) ball.AddComponent<Animator>();

		var catapult = Obj("Catapult", null, 0, -15);
		var ropegroup = new GameObject[2];
		var ropes = new Animator[2];
		var rows = new Animator[2][];
		string[][] names =
		{
			new[] { "apple", "banana", "cantaloupe", "dewberry", "eggfruit", "fig", "guva", "apple1", "banana1", "cantaloupe1", "dewberry1", "eggfruit1", "fig1", "guva1" },
			new[] { "honeydewmelon", "indianprune", "Jackfruit", "Kiwi", "Lime", "mango", "Nectarine", "honeydewmelon1", "indianprune1", "Jackfruit1", "Kiwi1", "Lime1", "mango1", "Nectarine1" },
		};
		for (int r = 0; r < 2; r++)
		{
			ropegroup[r] = Obj("Rope" + r + "Group");
			ropes[r] = Add<Animator>("Rope" + r, ropegroup[r].transform);
			Add<EdgeCollider2D>("Rope" + r + "EdgeCollider", ropes[r].transform);
			rows[r] = new Animator[14];
			for (int i = 0; i < 14; i++)
			{
				// Fruits are spaced 1 unit apart, starting 10 units from the catapult at (0, -15)
				// for rope 0 and 12 units for rope 1. Rope 0 runs from (0, -5) to (0, 8); rope 1
				// runs from about (2.91, -3.36) to (6.06, 9.25).
				Vector3 at = catapult.transform.position + RopeDirection(r) * (10 + 2 * r + i);
				var fruit = Obj(names[r][i] + "Fruit", ropegroup[r].transform, at.x, at.y);
				rows[r][i] = fruit.AddComponent<Animator>();
				// The tagged child holds the trigger collider. Program's contact loop counts hits
				// by the "Leaf" tag, so the tag has to be on this child and not on the fruit
				// object.
				var leaf = Obj(names[r][i], fruit.transform);
				leaf.tag = "Leaf";
				leaf.AddComponent<BoxCollider2D>().isTrigger = true;
			}
		}

		var bowstring = Obj("BowString");
		var bands = new[] { Add<LineRenderer>("LeftBand", bowstring.transform, -1, -15), Add<LineRenderer>("RightBand", bowstring.transform, 1, -15) };

		// The bee starts on the catapult's point; its CircleCollider2D radius of 0.5 is the value
		// Program's overlap test adds to each box's half size.
		var bee = Obj("Bee", null, 0, -15);
		bee.tag = "Stone";
		bee.AddComponent<SpriteRenderer>();
		var flap = bee.AddComponent<Animator>();
		var body = bee.AddComponent<Rigidbody2D>();
		// Kinematic and without gravity, the bee moves only where the scripts and the spring put
		// it.
		body.isKinematic = true;
		body.gravityScale = 0;
		bee.AddComponent<CircleCollider2D>().radius = 0.5f;
		var spring = bee.AddComponent<SpringJoint2D>();
		spring.connectedAnchor = catapult.transform.position;
		spring.frequency = 0.5f;
		var shoot = bee.AddComponent<LetterShoot>();
		shoot.maxstretch = 3;
		shoot.leftline = bands[0];
		shoot.rightline = bands[1];
		shoot.stone = body;
		// Twenty-six sprites, named bee0 through bee25.
		shoot.next_stone = Sprites(26, "bee");
		shoot.side_col = walls.Select(w => w.GetComponent<Collider2D>()).ToArray();
		shoot.fixobj = catapult;
		shoot.bee = flap;
		var detect = bee.AddComponent<DetectTrigger>();
		detect.level = 1;
		detect.row0fruits = rows[0];
		detect.row1fruits = rows[1];
		detect.ropes = ropes;
		detect.ropegroup = ropegroup;
		detect.parrot = new[] { Obj("Parrot0"), Hidden("Parrot1"), Hidden("Parrot2") };
		detect.sec_parrot = new[] { Hidden("SecondParrot0"), Hidden("SecondParrot1") };

		var bow = Add<BowScript>("Bow");
		// Six bees in all: b[0] is the one built above, and b[1] to b[5] are inactive copies of
		// it. BowScript keeps b[5] for the extra life.
		bow.b = new GameObject[6];
		bow.b[0] = bow.bee = bee;
		for (int i = 1; i < 6; i++)
		{
			// Engine.Clone points references inside the bee's own hierarchy at the copy, such as
			// LetterShoot.stone and DetectTrigger fields on the bee, while the bands, fruits and
			// ropes stay shared with the original.
			bow.b[i] = Object.Instantiate(bee);
			// The clone is first named "Bee(Clone)"; renaming keeps every bee's name the same.
			bow.b[i].name = "Bee";
			// The clone's scripts are queued to wake because the scene is still being built;
			// deactivating it here means Engine.Awaken passes them over when the queue runs.
			bow.b[i].SetActive(false);
		}

		// The zone is centred at y = 30 and is 60 wide and 2 tall. With the bee's radius of 0.5,
		// Program's overlap test first touches it once the bee reaches y = 28.5, far above the top
		// fruit at about 9.25.
		var zone = Add<RegenrateStone>("CatchZone", null, 0, 30);
		zone.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(60, 2);
		zone.count = Add<Text>("BeeCount");

		var timer = Add<TimerControl>("Timer", null, 0, -25);
		// The round timer starts at 120, and the power-bee time below starts at 30.
		timer.timeLeft = 120;
		timer.time_text = Add<Text>("TimeText");
		timer.monkey = Add<Animator>("Monkey");
		timer.beebow = Add<Animator>("BeeBow");
		timer.powerbeebow = Add<Animator>("PowerBeeBow");
		timer.validPower = Hidden("PowerBee");
		timer.dummyPower = Hidden("DummyPowerBee");
		timer.validBee = Obj("NormalBow");
		timer.bowstring = bowstring;
		timer.sidecol = walls;
		timer.beebutton = Hidden("PowerBeeButton");
		timer.animleft = 30;
		timer.animtime = Add<Text>("PowerBeeTime");
		timer.animpanel = Hidden("PowerBeePanel");
		timer.animwarntext = Hidden("PowerBeeWarning");
		timer.PowerBeeVideoPanel = Hidden("PowerBeeVideoPanel");
		timer.parentGameObject = Obj("Ropes").transform;
		timer.newIns = Obj("NewRopePlace", null, 0, 40);
		var prefabs = Hidden("Prefabs");
		timer.prefrope = Enumerable.Range(0, 3).Select(i => Obj("RopePrefab" + i, prefabs.transform)).ToArray();

		// The countdown text sits on a hidden object, so it is not shown when the level loads.
		Add<AnimationDetector>("AnimationStop").anitext = Hidden("Countdown").AddComponent<Text>();

		// The insect walks to the fruit and bites it at the end of its path, skipping the empty slot.
		var walker = Obj("EnemyObj", null, -11, 20);
		walker.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		walker.AddComponent<BoxCollider2D>().isTrigger = true;
		var move = walker.AddComponent<MoveScript>();
		move.ins = Add<Animator>("Insect", walker.transform);
		move.rot = Obj("Wings", walker.transform);
		move.eyeLid = Add<Animator>("EyeLid", walker.transform);
		move.eyeBall = Add<Animator>("EyeBall", walker.transform);
		move.eye = new[] { Add<Animator>("Eye", walker.transform) };
		move.eyert = new[] { Add<Animator>("EyeRight", walker.transform) };
		move.speed = 1.5f;
		// The walker starts at (-11, 20) and its path runs through (-11, 10), an empty second
		// slot, then (-6, 10) and (-6, 0).
		move.path1 = new[] { Obj("Way0", null, -11, 10).transform, null, Obj("Way2", null, -6, 10).transform, Obj("Way3", null, -6, 0).transform };
		// This chained assignment sets all three flags to true.
		move.go_rope = move.shot = move.phit = true;

		// The two parrots that rope 1 sends off.
		var parrot = Obj("ParrotWalker", null, 10, 25).AddComponent<MoveScript7>();
		// The parrot walks left from (10, 25) to (5, 25), and the walker below walks right from
		// (-10, 25) to (-5, 25), each at speed 3.
		parrot.path1 = new[] { Obj("ParrotWay0", null, 10, 25).transform, Obj("ParrotWay1", null, 5, 25).transform };
		parrot.speed = 3;
		parrot.eye = Add<Animator>("ParrotEye");
		parrot.mouth = Add<Animator>("ParrotMouth");
		var star = Obj("StarWalker", null, -10, 25).AddComponent<MoveScript8>();
		star.path1 = new[] { Obj("StarWay0", null, -10, 25).transform, Obj("StarWay1", null, -5, 25).transform };
		star.speed = 3;
		star.starbody = Add<Animator>("StarBody");
		// The eye list is an empty array rather than null.
		star.eye = new Animator[0];
	}
}
