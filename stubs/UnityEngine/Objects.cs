// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the hierarchy, activation and the script lifecycle the scripts rely on.
// Not a rebuilt engine; the frame loop itself lives in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool Alive (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// A destroyed object compares equal to null and is false, as in Unity.
		/// </summary>
		public static implicit operator bool (Object o) { return Alive(o); }

		public static bool operator == (Object a, Object b) {
			if (!Alive(a) || !Alive(b)) {
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && !Alive(this); }

		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = source.Clone(position, rotation);
			return original is GameObject ? clone : clone.GetComponentOfType(original.GetType());
		}

		public static void DontDestroyOnLoad (Object target) {
			Transform t = (target as GameObject ?? ((Component)target).gameObject).transform;
			while (t.parent != null) {
				t = t.parent;
			}
			t.gameObject.keepOnLoad = true;
		}

		/// <summary>
		/// Gives only the name here, while Unity's Object.ToString adds the type in parentheses, as
		/// in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString () { return name; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool activeInTree;
		internal bool keepOnLoad;
		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject (string name) : this(name, 0) {
			Host.objects.Add(this);
			Refresh();
		}

		/// <summary>
		/// An unregistered, inactive object: the start of a copy.
		/// </summary>
		internal GameObject (string name, int copy) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return activeInTree; } }

		public bool CompareTag (string t) { return tag == t; }

		/// <summary>
		/// Matches the whole name only. Unity's Find also accepts a path containing '/' and walks
		/// the hierarchy by it.
		/// </summary>
		public static GameObject Find (string name) {
			foreach (GameObject go in Host.objects.ToArray()) {
				if (go.activeInTree && go.name == name) {
					return go;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			Attach(component);
			if (component is MonoBehaviour behaviour && activeInTree) {
				behaviour.Wake();
			}
			return component;
		}

		void Attach (Component component) {
			component.owner = this;
			components.Add(component);
			Host.Register(component);
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}

		internal Component GetComponentOfType (Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public void SetActive (bool value) {
			if (active != value) {
				active = value;
				Refresh();
			}
		}

		/// <summary>
		/// Brings the cached hierarchy state up to date, running Awake/OnEnable on what wakes and
		/// OnDisable on what goes to sleep, parents before children.
		/// </summary>
		internal void Refresh () {
			Transform parent = transform.parent;
			bool now = active && !destroyed && (parent == null || parent.gameObject.activeInTree);
			if (now == activeInTree) {
				return;
			}
			activeInTree = now;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) {
					continue;
				}
				if (now && activeInTree) {
					b.Wake();
				} else if (!now && b.awoken) {
					Host.StopCoroutines(b);
					if (b.enabled) {
						Host.Call(b, "OnDisable");
					}
				}
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Refresh();
			}
		}

		internal void Destroy () {
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Destroy();
			}
			if (activeInTree) {
				SetActive(false);
			}
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour b && b.awoken) {
					Host.Call(b, "OnDestroy");
				}
				Host.Unregister(c);
				c.destroyed = true;
			}
			destroyed = true;
			if (!Host.unloading) {
				Host.objects.Remove(this);
			}
		}

		/// <summary>
		/// Copies this hierarchy with its components and their field values; references to
		/// objects inside the copy point to the copies, and each copy gets its own lists.
		/// </summary>
		internal GameObject Clone (Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(map, null);
			clone.name = name + "(Clone)";
			foreach (Object copy in map.Values) {
				if (copy is Component component && !(copy is Transform)) {
					Remap(component, map);
				}
			}
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			clone.Refresh();
			return clone;
		}

		GameObject CopyTree (Dictionary<Object, Object> map, Transform parent) {
			GameObject copy = new GameObject(name, 0);
			copy.tag = tag;
			copy.active = active;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.parentTransform = parent;
			if (parent != null) {
				parent.children.Add(copy.transform);
			}
			Host.objects.Add(copy);
			foreach (Component c in components) {
				if (c is Transform) {
					continue;
				}
				Component cc = c.Copy();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children) {
				child.gameObject.CopyTree(map, copy.transform);
			}
			return copy;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		static void Remap (Component component, Dictionary<Object, Object> map) {
			foreach (FieldInfo field in Fields(component.GetType())) {
				object value = field.GetValue(component);
				if (value is Object o && map.TryGetValue(o, out Object mapped)) {
					field.SetValue(component, mapped);
				} else if (value is Array || value is IList && value.GetType().IsGenericType) {
					IList copy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
					for (int i = 0; i < copy.Count; i++) {
						if (copy[i] is Object item && map.TryGetValue(item, out Object itemCopy)) {
							copy[i] = itemCopy;
						}
					}
					field.SetValue(component, copy);
				}
			}
		}

		static List<FieldInfo> Fields (Type type) {
			if (!fieldCache.TryGetValue(type, out List<FieldInfo> fields)) {
				fields = new List<FieldInfo>();
				for (Type t = type; t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
					fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				}
				fieldCache[type] = fields;
			}
			return fields;
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T> () where T : class { return owner.GetComponent<T>(); }
		public bool CompareTag (string tag) { return owner.CompareTag(tag); }

		/// <summary>
		/// MemberwiseClone copies every field with its current value, private and non-serialized
		/// ones included. Reference fields stay shared with the original unless Remap replaces them
		/// as objects, arrays or generic lists. Unity's Instantiate copies only serialized fields.
		/// </summary>
		internal virtual Component Copy () { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) {
					Host.Call(b, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		internal override Component Copy () {
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}

		internal void Wake () {
			if (!awoken) {
				awoken = true;
				Host.Call(this, "Awake");
			}
			if (enabled && gameObject.activeInHierarchy) {
				Host.Call(this, "OnEnable");
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this };
			c.stack.Push(routine);
			Host.routines.Add(c);
			Host.Advance(c);
			return c;
		}

		public void StopAllCoroutines () { Host.StopCoroutines(this); }

		public void Invoke (string methodName, float time) {
			Host.invokes.Add(new Host.Pending { owner = this, method = methodName, time = Time.time + time });
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				// World position and rotation are kept across the change, but localScale is not
				// adjusted, so under a scaled parent the world scale changes. Unity's parent
				// setter keeps the world scale as well.
				Vector3 world = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = world;
				rotation = worldRotation;
				gameObject.Refresh();
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public Vector3 position {
			get {
				Vector3 p = localPosition;
				for (Transform t = parentTransform; t != null; t = t.parentTransform) {
					p = t.localRotation * Vector3.Scale(t.localScale, p) + t.localPosition;
				}
				return p;
			}
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		Vector3 InverseTransformPoint (Vector3 world) {
			Vector3 p = (parentTransform == null ? world : parentTransform.InverseTransformPoint(world)) - localPosition;
			p = Quaternion.Inverse(localRotation) * p;
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Moves in the object's own space: the rotation turns the step.
		/// </summary>
		public void Translate (Vector3 translation) { position = position + rotation * translation; }

		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	}
}
