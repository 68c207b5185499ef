// Stand-in for the Unity engine: objects, components and the messages Unity sends them. Not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destroys at once, whereas Unity defers destruction to the end of the frame.
		/// </summary>
		public static void Destroy(Object o) {
			if (o == null) return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in g.components.ToArray()) Destroy(c);
				g.transform.SetParent(null);
				GameObject.all.Remove(g);
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
				if (c.awoken) c.Send("OnDestroy");
			}
			o.destroyed = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject g in GameObject.all)
				if (g.activeInHierarchy) foreach (Component c in g.components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		// Clones a GameObject with its children and components; fields that pointed into the original point at the clone.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone((GameObject)original, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Transform || !(pair.Key is Component)) continue;
				// Copies every field, private ones included, whereas Unity copies only serialized
				// fields.
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeSelf) clone.Wake();
			return clone;
		}

		static GameObject Clone(GameObject o, Dictionary<Object, Object> map) {
			var c = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
			c.transform.localPosition = o.transform.localPosition;
			c.transform.localRotation = o.transform.localRotation;
			c.transform.localScale = o.transform.localScale;
			map[o] = c;
			map[o.transform] = c.transform;
			foreach (Component oc in o.components)
				if (!(oc is Transform)) map[oc] = c.Add((Component)Activator.CreateInstance(oc.GetType()));
			foreach (Transform child in o.transform.children) Clone(child.gameObject, map).transform.Attach(c.transform);
			return c;
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Object[] array) {
				var copy = (Object[])array.Clone();
				for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = Add(new Transform());
			all.Add(this);
		}

		internal T Add<T>(T c) where T : Component {
			c.gameObject = this;
			if (c is Transform t) {
				if (transform is object) {
					t.Attach(transform.parent);
					transform.Attach(null);
					components.Remove(transform);
				}
				transform = t;
			}
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = Add(new T());
			if (activeInHierarchy) c.Wake();
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T found) return found;
			return default(T);
		}

		public bool CompareTag(string t) { return tag == t; }

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Wake();
		}

		// Awake (the first time) and OnEnable, as Unity sends them when an object becomes active in the hierarchy.
		internal void Wake() {
			foreach (Component c in components.ToArray()) c.Wake();
			foreach (Transform child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.Wake();
		}

		internal void Send(string message, object arg) {
			foreach (Component c in components.ToArray()) if (!c.destroyed) c.Send(message, arg);
		}

		public static GameObject Find(string name) {
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return all.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal void Wake() {
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
			if (!(this is Behaviour b) || b.enabled) Send("OnEnable");
		}

		internal void Send(string message, object arg = null) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// An exception in a message propagates to the caller here, whereas Unity logs it and
			// goes on.
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg });
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	// The host's part of the engine: one frame of Start, Update and trigger messages.
	public static class Engine {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			var live = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all.ToArray())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is MonoBehaviour m && m.enabled) live.Add(m);
			foreach (MonoBehaviour m in live) if (!m.started && !m.destroyed) { m.started = true; m.Send("Start"); }
			foreach (MonoBehaviour m in live) if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) m.Send("Update");
			// Triggers are checked after Update here; Unity runs its physics and trigger messages
			// before Update.
			Triggers();
		}

		static void Triggers() {
			var colliders = new List<Collider>();
			foreach (GameObject g in GameObject.all) if (g.activeInHierarchy) colliders.AddRange(g.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					// No Rigidbody is needed for a trigger here, whereas Unity needs one on at
					// least one side of the pair.
					if ((a.isTrigger || b.isTrigger) && !a.transform.IsChildOf(b.transform) && !b.transform.IsChildOf(a.transform)
						&& Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
				if (!touching.Contains((a, b))) {
					a.gameObject.Send("OnTriggerEnter", b);
					b.gameObject.Send("OnTriggerEnter", a);
				}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && a != null && b != null) {
					a.gameObject.Send("OnTriggerExit", b);
					b.gameObject.Send("OnTriggerExit", a);
				}
			touching = now;
		}
	}
}
