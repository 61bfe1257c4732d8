// Stand-in for Unity: 2D physics with boxes only. Bodies fall and move by their velocity and are pushed
// out of solid colliders that have no body; touching pairs get the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal void Box(out Vector2 min, out Vector2 max) {
			Vector3 scale = transform.lossyScale, position = transform.position;
			float cx = position.x + offset.x * scale.x, cy = position.y + offset.y * scale.y;
			float hx = Math.Abs(size.x * scale.x) / 2, hy = Math.Abs(size.y * scale.y) / 2;
			min = new Vector2(cx - hx, cy - hy);
			max = new Vector2(cx + hx, cy + hy);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		/// <summary>
		/// angularVelocity and inertia are never read in this stub, unlike Unity, which turns
		/// bodies; bodies here neither rotate nor have mass.
		/// </summary>
		public float angularVelocity;
		public float inertia;
		public float gravityScale = 1f;
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics2D {
		internal static readonly HashSet<int> ignored = new HashSet<int>();
		internal static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> contacts = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();

		public static void IgnoreLayerCollision(int layer1, int layer2) {
			ignored.Add(LayerPair(layer1, layer2));
		}

		static int LayerPair(int layer1, int layer2) {
			return Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
		}

		static bool Ignored(Collider2D a, Collider2D b) {
			return ignored.Contains(LayerPair(a.gameObject.layer, b.gameObject.layer));
		}

		/// <summary>An active collider on the mask's layers whose box meets the rectangle, or null.</summary>
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, LayerMask layerMask) {
			Vector2 min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			foreach (BoxCollider2D c in Engine.Active<BoxCollider2D>()) {
				Vector2 cMin, cMax;
				c.Box(out cMin, out cMax);
				Overlap(cMin, cMax, min, max, out float dx, out float dy);
				if ((layerMask & 1 << c.gameObject.layer) != 0 && dx >= 0 && dy >= 0) return c;
			}
			return null;
		}

		// The overlap on each axis; negative is a gap.
		static void Overlap(Vector2 aMin, Vector2 aMax, Vector2 bMin, Vector2 bMax, out float dx, out float dy) {
			dx = Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x);
			dy = Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y);
		}

		static Rigidbody2D Body(Collider2D c) {
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody2D>() != null) return t.GetComponent<Rigidbody2D>();
			return null;
		}

		internal static void Step(float dt) {
			List<BoxCollider2D> colliders = Engine.Active<BoxCollider2D>();
			Dictionary<BoxCollider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => Body(c));
			foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>()) {
				body.velocity.y -= 9.81f * body.gravityScale * dt;
				Vector3 p = body.transform.position;
				body.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
				// Bodies are pushed out only of solid colliders that have no body, unlike Unity,
				// where two bodies also collide with each other.
				foreach (BoxCollider2D c in colliders.Where(c => !c.isTrigger && bodies[c] == body))
					foreach (BoxCollider2D wall in colliders.Where(w => !w.isTrigger && bodies[w] == null && !Ignored(c, w)))
						PushOut(body, c, wall);
			}

			var touching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider2D a = colliders[i], b = colliders[j];
					if (bodies[a] == bodies[b] || Ignored(a, b)) continue;
					Vector2 aMin, aMax, bMin, bMax;
					a.Box(out aMin, out aMax);
					b.Box(out bMin, out bMax);
					Overlap(aMin, aMax, bMin, bMax, out float dx, out float dy);
					if (dx < -0.001f || dy < -0.001f) continue;
					var pair = Tuple.Create(a, b);
					touching.Add(pair);
					if (!contacts.Contains(pair)) Notify(a, b, "Enter");
				}
			foreach (var pair in contacts)
				if (!touching.Contains(pair)) Notify(pair.Item1, pair.Item2, "Exit");
			contacts = touching;
		}

		static void PushOut(Rigidbody2D body, BoxCollider2D c, BoxCollider2D wall) {
			Vector2 cMin, cMax, wMin, wMax;
			c.Box(out cMin, out cMax);
			wall.Box(out wMin, out wMax);
			Overlap(cMin, cMax, wMin, wMax, out float dx, out float dy);
			if (dx <= 0 || dy <= 0) return;
			Vector3 p = body.transform.position;
			if (dx < dy) {
				float side = cMin.x + cMax.x < wMin.x + wMax.x ? -1 : 1;
				p.x += side * dx;
				if (body.velocity.x * side < 0) body.velocity.x = 0;
			} else {
				float side = cMin.y + cMax.y < wMin.y + wMax.y ? -1 : 1;
				p.y += side * dy;
				if (body.velocity.y * side < 0) body.velocity.y = 0;
			}
			body.transform.position = p;
		}

		// Sent to both objects and to the object that holds each body.
		static void Notify(BoxCollider2D a, BoxCollider2D b, string phase) {
			bool trigger = a.isTrigger || b.isTrigger;
			// OnTriggerExit2D is never sent, and no Stay messages at all, unlike Unity, which
			// sends both.
			if (trigger && phase == "Exit") return;
			string message = trigger ? "OnTriggerEnter2D" : "OnCollision" + phase + "2D";
			foreach (var pair in new[] { Tuple.Create(a, b), Tuple.Create(b, a) }) {
				Collider2D self = pair.Item1, other = pair.Item2;
				object arg = trigger ? (object)other : new Collision2D { gameObject = other.gameObject };
				Rigidbody2D body = Body(self);
				Engine.Send(self.gameObject, message, arg);
				if (body != null && body.gameObject != self.gameObject) Engine.Send(body.gameObject, message, arg);
			}
		}
	}
}
