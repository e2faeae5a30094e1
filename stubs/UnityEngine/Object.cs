// Stand-in for the Unity engine (not rebuilt): Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform with only the members that the scripts call, in plain behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static int nextId;
		readonly int id = ++nextId;
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name; }

		// Clones the object with its children and components; fields that pointed inside the original point at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map) {
				if (pair.Value is MonoBehaviour) Remap((MonoBehaviour)pair.Value, map);
			}
			Engine.Wake(copy);
			return map[original];
		}

		static void Remap(MonoBehaviour copy, Dictionary<Object, Object> map) {
			for (Type t = copy.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(copy);
					Object target;
					if (value is Object && map.TryGetValue((Object)value, out target)) {
						f.SetValue(copy, target);
					} else if (value is Object[]) {
						var array = (Object[])((Array)value).Clone();
						for (int i = 0; i < array.Length; i++) {
							if (array[i] != null && map.TryGetValue(array[i], out target)) array[i] = target;
						}
						f.SetValue(copy, array);
					}
				}
			}
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject go in Engine.Objects) {
				if (go.activeInHierarchy) found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keepOnLoad;
		internal bool asset;
		Transform trans;

		public GameObject(string name) : this(name, false) {}

		// An asset (a prefab) is never updated nor found; Instantiate makes live copies of it.
		public GameObject(string name, bool asset) {
			this.name = name;
			this.asset = asset;
			trans = AddComponent<Transform>();
			if (!asset) Engine.Add(this);
		}

		public Transform transform { get { return trans; } }
		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}
		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!asset) Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in components) {
				if (c.GetType().Name == type) return c;
			}
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && Engine.Call((MonoBehaviour)c, methodName, value == null ? new object[0] : new[] { value })) received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.Objects) {
				// Compares the whole name only, while Unity's Find also accepts a path such as
				// parent/child.
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(name);
			map[this] = copy;
			copy.activeSelf = activeSelf;
			copy.trans.SetParent(parent);
			copy.trans.localPosition = trans.localPosition;
			copy.trans.rotation = trans.rotation;
			copy.trans.localScale = trans.localScale;
			map[trans] = copy.trans;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component clone = c.CloneFor(copy);
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in trans.children.ToArray()) {
				child.gameObject.CloneTree(copy.trans, map);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public GUIText guiText { get { return gameObject.guiText; } }

		// A copy of this component for another object, as Unity's Instantiate makes it.
		internal virtual Component CloneFor(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour && gameObject.activeInHierarchy) Engine.EnabledChanged((MonoBehaviour)this, value);
			}
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double waitUntil;
		internal int lastFrame;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		// Unity makes a script anew and copies its serialized (public) fields; the rest keeps its initial value.
		internal override Component CloneFor(GameObject owner) {
			var c = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				// A public array or list that Remap does not replace stays shared with the
				// original, unlike Unity, which gives the copy its own serialized copy.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					f.SetValue(c, f.GetValue(this));
				}
			}
			c.gameObject = owner;
			c.enabled = enabled;
			return c;
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			var co = new Coroutine { owner = this, routine = routine };
			coroutines.Add(co);
			Engine.Step(co);
			return co;
		}
	}

	public enum Space { World, Self }

	public sealed class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		/// <summary>
		/// Stored per object and never combined with the parent's rotation, unlike Unity, where a
		/// child turns with its parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Vector3 position {
			// Adds the parent's position only, ignoring the parent's rotation and scale, which
			// Unity applies to localPosition.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// Keeps localPosition, so the world position moves with the new parent, where Unity's
		/// SetParent keeps the world position by default.
		/// </summary>
		public void SetParent(Transform p) {
			if (parent != null) parent.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}

		public void Rotate(Vector3 eulerAngles) {
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}
		public void Rotate(Vector3 axis, float angle, Space relativeTo) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}
	}
}
