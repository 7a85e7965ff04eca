// A stand-in for the Unity engine: transforms in the plane, under their parents.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// There is no scale. World position comes only from the parent's position and z rotation.
	/// </summary>
	public class Transform : Component {
		internal static List<Transform> roots = new List<Transform>();
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		private Vector3 local;
		private float angle;

		public Vector3 localPosition {
			get { return local; }
			set { local = value; }
		}

		public Quaternion localRotation {
			get { return Quaternion.AngleAxis(angle, Vector3.forward); }
			set { angle = value.angle; }
		}

		public Quaternion rotation {
			get { return Quaternion.AngleAxis(angle + parentAngle(), Vector3.forward); }
			set { angle = value.angle - parentAngle(); }
		}

		public Vector3 position {
			get {
				if (parentTransform == null) return local;
				Vector3 turned = turn(local, parentAngle());
				return parentTransform.position + new Vector3(turned.x, turned.y, local.z);
			}
			set {
				if (parentTransform == null) local = value;
				else local = turn(value - parentTransform.position, -parentAngle());
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				setParent(value);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Transform FindChild(string name) {
			Transform found = this;
			foreach (string part in name.Split('/')) {
				found = found.children.Find(child => child.gameObject.name == part);
				if (found == null) return null;
			}
			return found;
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// xAngle and yAngle are ignored, unlike Unity, which rotates about all three axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			angle += zAngle;
		}

		internal void setParent(Transform value) {
			detach();
			parentTransform = value;
			(value == null ? roots : value.children).Add(this);
		}

		internal void detach() {
			(parentTransform == null ? roots : parentTransform.children).Remove(this);
		}

		private float parentAngle() {
			return parentTransform == null ? 0 : parentTransform.rotation.angle;
		}

		private static Vector3 turn(Vector3 v, float degrees) {
			float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
			float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
			return new Vector3(cos * v.x - sin * v.y, sin * v.x + cos * v.y, v.z);
		}
	}
}
