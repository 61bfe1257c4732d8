// Stand-in for Unity: objects, components, transforms and scripts, with only the members that the
// game's scripts, the start and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null and is false, as in Unity.
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o, float delay = 0f) { Engine.Destroy(o, delay); }

		/// <summary>
		/// The rotation is ignored in this stub, unlike Unity, which gives the copy that rotation;
		/// only the position is applied.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		/// <summary>Copies a GameObject with its children and components; references inside it point at the copies.</summary>
		public static Object Instantiate(Object original) {
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (var pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
			// Awake runs on every copied script, even on inactive objects, unlike Unity, which
			// holds Awake back until the object is active.
			foreach (MonoBehaviour b in copies.Values.OfType<MonoBehaviour>().ToList()) Engine.Call(b, "Awake");
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1))
				copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in original.transform.children.ToList()) Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(from);
					Object copied;
					if (value is Object && copies.TryGetValue((Object)value, out copied)) value = copied;
					Material material = value as Material;
					if (material != null) value = new Material { color = material.color };
					f.SetValue(to, value);
				}
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes in this stub, with none of the OnEnable or OnDisable calls that
		/// Unity makes.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string other) { return tag == other; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) {
			return AddComponent(AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className)).First(t => t != null));
		}

		public Component AddComponent(Type type) {
			Component c = Attach((Component)Activator.CreateInstance(type));
			if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, "Awake");
			return c;
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName) {
			if (!Engine.Send(this, methodName, null)) Engine.Print("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object by name, or by a path such as "A/B/C".</summary>
		public static GameObject Find(string name) {
			string[] parts = name.Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects)
				if (g.name == parts[0] && g.activeInHierarchy) {
					Transform t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	/// <summary>Position and scale; a parent's are carried to its children. No rotation.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if ((object)parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null) value.children.Add(this);
			}
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 scale = parent.lossyScale, offset = value - parent.position;
					localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
				}
			}
		}

		/// <summary>A child by name or path, inactive ones included.</summary>
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		/// <summary>This transform and all below it.</summary>
		internal IEnumerable<Transform> Tree() {
			return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) { StartCoroutine(Delay(methodName, time)); }

		IEnumerator Delay(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}

		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }
		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
