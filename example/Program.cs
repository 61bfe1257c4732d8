// The start: builds the game's scenes on the Unity stand-in and plays them from typed input, one line a
// frame naming the keys held (left, right, up, down, jump, or a letter key); a leading number N holds
// that line for N frames. At the end it prints each active object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program {
	static void Main(string[] args) {
		Scenes.heads = args.Skip(1).ToArray();
		Engine.LoadScene = Scenes.Build;
		Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			List<string> keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
			int frames;
			if (keys.Count > 0 && int.TryParse(keys[0], out frames)) keys.RemoveAt(0); else frames = 1;
			for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(keys.ToArray());
		}
		foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) Console.WriteLine(Describe(g));
	}

	static string Describe(GameObject g) {
		string path = g.name;
		for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		var parts = new List<string> { path, "position " + g.transform.position, "scale " + g.transform.localScale };
		if (g.renderer != null) parts.Add("colour " + g.renderer.material.color);
		if (g.rigidbody2D != null) parts.Add("velocity " + g.rigidbody2D.velocity);
		if (g.GetComponent<TextMesh>() != null) parts.Add("text " + g.GetComponent<TextMesh>().text);
		foreach (MonoBehaviour script in g.GetComponents<MonoBehaviour>())
			foreach (FieldInfo f in script.GetType().GetFields())
				if (f.FieldType == typeof(int) || f.FieldType == typeof(float) || f.FieldType == typeof(bool))
					parts.Add(script.GetType().Name + "." + f.Name + " " + f.GetValue(script));
		return string.Join("  ", parts);
	}
}
