// Stand-in for the Unity engine: not the engine itself, only the members the game's scripts call, so that
// they build and run. 2D colliders, overlap queries, trigger and collision messages; a rigidbody is pushed
// out of the solid colliders of objects without one (Host.Push), so walls stop the player.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider2D : Behaviour {

		public bool isTrigger;

		internal virtual Vector2 Extent() {
			return Vector2.zero;
		}

		internal bool Circle {
			get { return this is CircleCollider2D; }
		}
	}

	public class CircleCollider2D : Collider2D {

		public float radius = 0.5f;

		internal override Vector2 Extent() {
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			return new Vector2(r, r);
		}
	}

	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Extent() {
			Vector3 s = transform.lossyScale;
			return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
		}
	}

	public class Rigidbody2D : Component {

		public Vector2 velocity;
		public float mass = 1;
		public float drag;

		public void AddForce(Vector2 force) {
			velocity += force * (Time.fixedDeltaTime / mass);
		}
	}

	public class Collision2D {

		public Collider2D collider;

		public GameObject gameObject {
			get { return collider.gameObject; }
		}

		public Transform transform {
			get { return collider.transform; }
		}
	}

	public static class Physics2D {

		public static Collider2D OverlapCircle(Vector2 point, float radius) {
			// The hit nearest the point comes first.
			Collider2D best = null;
			foreach (Collider2D c in OverlapCircleAll(point, radius)) {
				if (best == null || ((Vector2)c.transform.position - point).magnitude < ((Vector2)best.transform.position - point).magnitude)
					best = c;
			}
			return best;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) {
			return Host.Query(point, new Vector2(radius, radius), true);
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB) {
			Vector2 centre = (pointA + pointB) * 0.5f;
			return Host.Query(centre, new Vector2(Math.Abs(pointA.x - pointB.x) / 2, Math.Abs(pointA.y - pointB.y) / 2), false);
		}
	}
}
