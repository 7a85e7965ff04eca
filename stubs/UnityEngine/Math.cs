// A stand-in for the Unity engine: vectors, rotations about the z axis, and Mathf.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public float magnitude {
			get { return MathF.Sqrt(x * x + y * y); }
		}

		public Vector2 normalized {
			get {
				float length = magnitude;
				return length > 1e-5f ? new Vector2(x / length, y / length) : zero;
			}
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static bool operator ==(Vector2 a, Vector2 b) {
			// Compares exactly, unlike Unity, whose Vector2 equality treats nearly equal vectors
			// as equal.
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(Vector2 a, Vector2 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Vector2 v && this == v;
		}

		public override int GetHashCode() {
			return HashCode.Combine(x, y);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward {
			get { return new Vector3(0, 0, 1); }
		}

		public float magnitude {
			get { return MathF.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		internal float angle;

		public static Quaternion identity {
			get { return new Quaternion(); }
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			// Only a z angle is kept: the x and y of the axis are ignored, unlike Unity, which
			// builds a full 3D rotation.
			return new Quaternion { angle = angle * axis.z };
		}

		public Vector3 eulerAngles {
			get { return new Vector3(0, 0, (angle % 360 + 360) % 360); }
		}
	}

	public static class Mathf {
		public const float Epsilon = float.Epsilon;
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180;
		public const float Rad2Deg = 180 / PI;

		public static float Sin(float f) {
			return MathF.Sin(f);
		}

		public static float Cos(float f) {
			return MathF.Cos(f);
		}

		public static float Acos(float f) {
			return MathF.Acos(f);
		}
	}
}
