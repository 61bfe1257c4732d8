// Stand-in for Unity: time, input, levels, saved preferences, sound, animation and rendering state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1f;
		internal static double time, levelStart;
		internal static int frames;
		public static float deltaTime { get { return 0.02f * timeScale; } }
		/// <summary>
		/// This counts frames of 0.02 s in this stub, unlike Unity, which measures real time.
		/// </summary>
		public static float realtimeSinceStartup { get { return frames * 0.02f; } }
		public static float timeSinceLevelLoad { get { return (float)(time - levelStart); } }
	}

	/// <summary>Keys held in this frame, set by the host: left, right, up, down, jump or a letter.</summary>
	public static class Input {
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

		internal static void Next(IEnumerable<string> keys) {
			before = held;
			held = new HashSet<string>(keys);
		}

		static int Held(string key) { return held.Contains(key) ? 1 : 0; }
		/// <summary>
		/// This gives -1, 0 or 1 at once in this stub, whereas Unity's keyboard axes ease toward
		/// the held value.
		/// </summary>
		public static float GetAxis(string axis) { return axis == "Horizontal" ? Held("right") - Held("left") : Held("up") - Held("down"); }
		public static bool GetButton(string button) { return GetKey(button.ToLower()); }
		public static bool GetButtonDown(string button) { return GetKeyDown(button.ToLower()); }
		public static bool GetButtonUp(string button) { return !GetButton(button) && before.Contains(button.ToLower()); }
		public static bool GetKey(string key) { return held.Contains(key); }
		public static bool GetKeyDown(string key) { return held.Contains(key) && !before.Contains(key); }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void Quit() {
			Engine.Print("quit");
			Engine.quit = true;
		}
	}

	/// <summary>Kept in a text file: $PLAYERPREFS_FILE, else PlayerPrefs.txt in the working directory.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists(Path) ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static int GetInt(string key) { return (int)GetFloat(key); }

		public static float GetFloat(string key) {
			string value;
			return Prefs.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;
		}

		public static void SetInt(string key, int value) { SetFloat(key, value); }
		/// <summary>
		/// This writes the file on every set in this stub, whereas Unity keeps changes in memory
		/// until PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetFloat(string key, float value) { Prefs[key] = value.ToString("R", CultureInfo.InvariantCulture); Save(); }

		public static void DeleteAll() {
			Prefs.Clear();
			Save();
		}

		static void Save() { File.WriteAllLines(Path, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Screen {
		public static bool showCursor = true;
	}

	public static class Debug {
		/// <summary>This is a development build.</summary>
		public static bool isDebugBuild { get { return true; } }
	}

	public class AudioClip : Object {
		public float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1f, pitch = 1f;
		public int priority = 128;
		double playingUntil = -1;

		public bool isPlaying { get { return Time.time < playingUntil; } }

		public void Play() {
			Engine.Print("play " + clip.name);
			playingUntil = Time.time + clip.length;
		}
	}

	public class Animator : Component {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material material = new Material();
		public Material[] materials { get { return new[] { material }; } }
	}

	public class TextMesh : Component {
		public string text = "";
	}
}
