// A stand-in for the Unity engine: 2D bodies and circle triggers.
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		internal float angularVelocity;

		public float rotation {
			get { return transform.rotation.eulerAngles.z; }
			set { transform.rotation = Quaternion.AngleAxis(value, Vector3.forward); }
		}

		public void AddTorque(float torque) {
			angularVelocity += torque;
		}

		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// Unlike Unity, there is no gravity, drag or contact response. Bodies only move by
		/// velocity and turn by angular velocity, and AddTorque adds to the angular velocity
		/// without inertia.
		/// </summary>
		internal static void step(float dt) {
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			GameObject.collect(Transform.roots, bodies);
			foreach (Rigidbody2D body in bodies) {
				body.transform.position += new Vector3(body.velocity.x, body.velocity.y) * dt;
				body.rotation += body.angularVelocity * dt;
			}
			List<CircleCollider2D> colliders = new List<CircleCollider2D>();
			GameObject.collect(Transform.roots, colliders);
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					trigger(colliders[i], colliders[j]);
				}
			}
		}

		private static void trigger(CircleCollider2D a, CircleCollider2D b) {
			if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) return;
			Vector2 between = a.transform.position - b.transform.position;
			bool overlap = between.magnitude < a.radius + b.radius;
			if (overlap == touching.Contains((a, b))) return;
			string message = overlap ? "OnTriggerEnter2D" : "OnTriggerExit2D";
			if (overlap) {
				touching.Add((a, b));
				touching.Add((b, a));
			} else {
				touching.Remove((a, b));
				touching.Remove((b, a));
			}
			foreach (Component c in a.gameObject.components) (c as MonoBehaviour)?.send(message, b);
			foreach (Component c in b.gameObject.components) (c as MonoBehaviour)?.send(message, a);
		}
	}

	public class Collider2D : Component {
	}

	public class CircleCollider2D : Collider2D {
		public float radius;
	}
}
