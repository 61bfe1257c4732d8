using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game anew on the stand-in, with no saved data.</summary>
public abstract class GameTest {
	static GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
	}

	protected GameTest() {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Engine.LoadScene = Scenes.Build;
		UnityEngine.Random.seed = 1;
	}

	protected static void Start(string scene, params string[] heads) {
		Scenes.heads = heads;
		Engine.Load(scene);
	}

	/// <summary>Plays frames with these keys held, as the start does, until the game quits.</summary>
	protected static void Play(int frames, params string[] keys) {
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(keys);
	}

	/// <summary>Plays with these keys held until the condition holds; false if it never does.</summary>
	protected static bool PlayUntil(Func<bool> condition, int frames, params string[] keys) {
		for (int i = 0; i < frames && !condition(); i++) Engine.Frame(keys);
		return condition();
	}

	protected static GameObject Find(string path) {
		return GameObject.Find(path);
	}

	protected static int Count(string name) {
		return Engine.objects.Count(g => g.name == name);
	}

	protected static bool Printed(string text) {
		return Engine.log.Any(line => line.Contains(text));
	}

	protected static PlayerController Player {
		get { return Find("Player").GetComponent<PlayerController>(); }
	}
}
