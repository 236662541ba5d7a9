using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Each test starts a fresh player with the start's scenes registered, and the scripts'
/// static fields as they are when the game is launched.</summary>
public abstract class GameTest
{
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic;
	static readonly List<(FieldInfo field, object value)> launch = new List<(FieldInfo, object)>();

	static GameTest()
	{
		foreach (var type in typeof(ScoreUpdate).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<")))
		{
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (var f in type.GetFields(BindingFlags.Static | All).Where(f => !f.IsLiteral && !f.IsInitOnly))
				launch.Add((f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)));
		}
	}

	protected GameTest()
	{
		Engine.Reset();
		// Collections start empty; arrays as they were.
		foreach (var (field, value) in launch)
			field.SetValue(null, value is Array a ? a.Clone() : value is IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType()) : value);
		Debug.unityLogger.logEnabled = false;
		Scenes.Register();
	}

	/// <summary>Loads a scene and runs its first frames, as the player does.</summary>
	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Run(0.1f);
	}

	protected static T Get<T>(object target, string field) =>
		(T)target.GetType().GetField(field, BindingFlags.Instance | All).GetValue(target);

	protected static string ScoreText => Get<Text>(ScoreUpdate.Instance, "bee_current_score").text;

	/// <summary>The trigger collider of a fruit of Level1's rope.</summary>
	protected static Collider2D Fruit(int rope, int index)
	{
		var trigger = BowScript.Instance.bee.GetComponent<DetectTrigger>();
		var row = rope == 0 ? trigger.row0fruits : trigger.row1fruits;
		return row[index].transform.GetChild(0).GetComponent<Collider2D>();
	}

	/// <summary>The contact the physics sends when the bee on the bow touches other.</summary>
	protected static void Hit(Component other) => BowScript.Instance.bee.SendMessage("OnTriggerEnter2D", other);
}
