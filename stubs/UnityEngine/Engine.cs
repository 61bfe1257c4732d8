// Stand-in for Unity: the engine's frame loop, which the host (example/) and the tests drive. One frame
// is one fixed step of 0.02 s: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, then what
// was destroyed or loaded during the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Builds a scene by name; set by the host.</summary>
		public static Action<string> LoadScene;
		/// <summary>Every object of the scene, children included.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>What the engine has printed, for the tests.</summary>
		public static readonly List<string> log = new List<string>();
		public static bool quit;
		internal static string levelToLoad;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wakeAt;
			public int frame;
		}

		public static void Print(string message) {
			string line = "t=" + Time.realtimeSinceStartup.ToString("0.00") + " " + message;
			log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Takes a scene-built object (and its children) out of the scene, to serve as a prefab.</summary>
		public static GameObject Prefab(GameObject prefab) {
			foreach (Transform t in prefab.transform.Tree()) objects.Remove(t.gameObject);
			return prefab;
		}

		/// <summary>Starts over: no objects, time 0, nothing held, no layers ignored.</summary>
		public static void Reset() {
			Load(null);
			Time.time = Time.levelStart = Time.frames = 0;
			Time.timeScale = 1;
			Input.Next(new string[0]);
			Physics2D.ignored.Clear();
			log.Clear();
			quit = false;
		}

		/// <summary>Destroys every object and builds the named scene.</summary>
		public static void Load(string level) {
			foreach (GameObject g in objects.ToList()) Kill(g);
			routines.Clear();
			doomed.Clear();
			Physics2D.contacts.Clear();
			levelToLoad = null;
			Application.loadedLevelName = level;
			Time.levelStart = Time.time;
			if (level == null) return;
			Print("load level " + level);
			LoadScene(level);
		}

		/// <summary>Plays one frame with these keys held.</summary>
		public static void Frame(params string[] keys) {
			Input.Next(keys);
			Time.frames++;
			Time.time += Time.deltaTime;
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (Routine r in routines.ToList())
				if (r.frame < Time.frames && r.wakeAt <= Time.time + 1e-6) Resume(r);
			Each("LateUpdate");
			foreach (var d in doomed.ToList())
				if (d.Value <= Time.time + 1e-6) {
					doomed.Remove(d);
					Kill(d.Key);
				}
			if (levelToLoad != null) Load(levelToLoad);
		}

		static void Each(string method) {
			List<MonoBehaviour> scripts = objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in scripts)
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in scripts)
				if (b.started && Live(b)) Call(b, method);
		}

		static bool Live(Component c) {
			return !c.destroyed && c.gameObject.activeInHierarchy;
		}

		/// <summary>The live components of type T on active objects.</summary>
		internal static List<T> Active<T>() where T : Component {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		/// <summary>Calls a script's method of that name, if it has one, printing what it throws.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg = null) {
			MethodInfo m = Method(b, name);
			if (m == null) return null;
			try {
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Print("error in " + b.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		static MethodInfo Method(MonoBehaviour b, string name) {
			return b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		/// <summary>Sends a message to each script of an active object; false when none has the method.</summary>
		internal static bool Send(GameObject g, string name, object arg) {
			bool received = false;
			if (g.destroyed || !g.activeInHierarchy) return false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (Method(b, name) != null) {
					received = true;
					Call(b, name, arg);
				}
			return received;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body) {
			Resume(new Routine { owner = owner, body = body });
		}

		static void Resume(Routine r) {
			routines.Remove(r);
			if (!Live(r.owner)) return;
			try {
				if (!r.body.MoveNext()) return;
			} catch (Exception e) {
				Print("error in " + r.owner.GetType().Name + " coroutine: " + e);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeAt = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = Time.frames;
			routines.Add(r);
		}

		internal static void Destroy(Object o, float delay) {
			doomed.Add(new KeyValuePair<Object, double>(o, Time.time + delay));
		}

		static void Kill(Object o) {
			Component c = o as Component;
			GameObject g = o as GameObject;
			if (c != null) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			if (g == null) return;
			g.transform.parent = null;
			foreach (Transform t in g.transform.Tree()) {
				t.gameObject.destroyed = true;
				foreach (Component part in t.gameObject.components) part.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}
	}
}
