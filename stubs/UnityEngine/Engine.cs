// A stand-in for the Unity engine: the frame, the keyboard, the console and the clock.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		// One frame, with the keys of one line of text: left right up down space e
		public static void frame(string keys) {
			Input.keys = keys.Split(' ');
			foreach (MonoBehaviour b in behaviours()) {
				if (!b.awoken) {
					b.awoken = true;
					b.send("Awake");
				}
			}
			foreach (MonoBehaviour b in behaviours()) {
				if (b.enabled && !b.started && b.gameObject.live()) {
					b.started = true;
					b.send("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours()) {
				if (b.enabled && b.started && b.gameObject.live()) b.send("FixedUpdate");
			}
			Rigidbody2D.step(Time.fixedDeltaTime);
			foreach (MonoBehaviour b in behaviours().FindAll(b => b.enabled && b.started)) {
				if (b.enabled && b.gameObject.live()) b.send("Update");
			}
		}

		private static List<MonoBehaviour> behaviours() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			GameObject.collect(Transform.roots, found);
			return found;
		}
	}

	public static class Input {
		internal static string[] keys = new string[0];

		/// <summary>
		/// Unlike Unity, which smooths keyboard axes over time, this returns exactly -1, 0 or 1
		/// from the keys in the current line.
		/// </summary>
		public static float GetAxis(string axisName) {
			return axisName == "Horizontal" ? key("right") - key("left") : key("up") - key("down");
		}

		public static bool GetKeyDown(string name) {
			return Array.IndexOf(keys, name) >= 0;
		}

		private static int key(string name) {
			return GetKeyDown(name) ? 1 : 0;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}

		public static void Assert(bool condition) {
			if (!condition) Console.Error.WriteLine("Assertion failed");
		}
	}

	public static class Time {
		public static float fixedDeltaTime {
			get { return 0.02f; }
		}
	}
}
