// A stand-in for the Unity engine: objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Unlike Unity, the copy gets Awake only in the next frame, only public fields are copied,
		/// and references into the copied hierarchy still point at the original objects.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Takes effect at once, where Unity waits until the end of the frame. Anything but a
		/// GameObject fails the cast, whereas Unity also destroys components.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			gameObject.transform.detach();
		}

		public static void DontDestroyOnLoad(Object target) {
		}
	}

	public class GameObject : Object {
		internal string name;
		internal bool activeSelf = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();
		public int layer;

		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = add(new Transform());
			transform.setParent(null);
		}

		public T AddComponent<T>() where T : Component, new() {
			return add(new T());
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T found) return found;
			}
			return default(T);
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) {
			results.Clear();
			collect(new List<Transform> { transform }, results, includeInactive);
		}

		internal T add<T>(T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal bool live() {
			for (Transform t = transform; t != null; t = t.parent) {
				if (!t.gameObject.activeSelf || t.gameObject.destroyed) return false;
			}
			return true;
		}

		internal static void collect<T>(List<Transform> level, List<T> results, bool includeInactive = false) {
			foreach (Transform t in level) {
				if (!includeInactive && !t.gameObject.activeSelf) continue;
				foreach (Component component in t.gameObject.components) {
					if (component is T found) results.Add(found);
				}
				collect(t.children, results, includeInactive);
			}
		}

		internal GameObject copy(Transform parent) {
			GameObject copy = new GameObject(name);
			copy.layer = layer;
			copy.activeSelf = activeSelf;
			copy.transform.setParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components) {
				if (component is Transform) continue;
				Component made = copy.add((Component)Activator.CreateInstance(component.GetType()));
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = field.GetValue(component);
					if (value is IList) value = Activator.CreateInstance(field.FieldType, value);
					field.SetValue(made, value);
				}
			}
			foreach (Transform child in transform.children) child.gameObject.copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		internal void send(string message, params object[] args) {
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null) {
					method.Invoke(this, args);
					return;
				}
			}
		}
	}
}
