// The start: plays the host's part, as Unity would. It loads the map, presses level 1's button,
// shoots two bees up the two ropes of fruit, sends the contacts the physics would, runs frames until
// the level ends, and prints what a player sees.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The scripts log every frame; the run prints only what a player sees.
Debug.unityLogger.logEnabled = false;
Scenes.Register();
SceneManager.LoadScene("level");
Engine.Run(0.1f);
int unlocked = UnityEngine.Object.FindObjectsOfType<LevelLock>().Count(l => l.GetComponent<Image>().raycastTarget);
Console.WriteLine($"Map: {unlocked} of 4 levels unlocked; pressing level 1");
SceneCtrl.Instance.SaveLevel(1);
Engine.Run(0.1f);
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

var score = ScoreUpdate.Instance;
var ropes = BowScript.Instance.bee.GetComponent<DetectTrigger>().ropes;
var scoreText = (Text)typeof(ScoreUpdate).GetField("bee_current_score", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(score);
for (int rope = 0; rope < 2; rope++)
{
	int hits = Shoot(Scenes.RopeDirection(rope));
	Console.WriteLine($"Shot {rope + 1}: {hits} fruits hit; score {scoreText.text}; ropes cleared {ropes.Count(r => r.played.Contains("light"))}");
}
Console.WriteLine("Waiting for the insect to reach the fruit...");
for (int i = 0; i < 3000 && !score.leafPan.activeSelf; i++) Engine.Frame();
Console.WriteLine($"Score: {scoreText.text}");
Console.WriteLine($"Ropes cleared: {ropes.Count(r => r.played.Contains("light"))} of {ropes.Length}");
Console.WriteLine($"End panel: {(score.leafPan.activeSelf ? score.status.text : "not shown")}");

// Drags the bee on the bow 5 units back from aim (held at the bow's stretch), lets go, and follows
// its flight until the catch zone takes it. Returns the fruits it touched.
static int Shoot(Vector3 aim)
{
	GameObject bee = BowScript.Instance.bee;
	Input.mousePosition = bee.transform.position;
	Input.SetMouseButton(0, true);
	bee.SendMessage("OnMouseDown");
	Input.mousePosition = bee.transform.position - aim * 5;
	Engine.Run(0.2f);
	Input.SetMouseButton(0, false);
	bee.SendMessage("OnMouseUp");
	var touching = new HashSet<Collider2D>();
	for (int i = 0; i < 1000 && bee; i++)
	{
		Engine.Frame();
		if (bee) SendContacts(bee, touching);
	}
	Engine.Run(0.1f);
	return touching.Count(c => c.tag == "Leaf");
}

// The physics' part: the first frame the bee overlaps a box collider, each side gets OnTriggerEnter2D.
static void SendContacts(GameObject bee, HashSet<Collider2D> touching)
{
	var circle = bee.GetComponent<CircleCollider2D>();
	Vector3 p = bee.transform.position;
	foreach (var box in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>())
	{
		Vector3 c = box.transform.position;
		bool overlap = Math.Abs(p.x - c.x) <= box.size.x / 2 + circle.radius && Math.Abs(p.y - c.y) <= box.size.y / 2 + circle.radius;
		if (overlap && touching.Add(box))
		{
			bee.SendMessage("OnTriggerEnter2D", box);
			box.SendMessage("OnTriggerEnter2D", circle);
		}
	}
}
