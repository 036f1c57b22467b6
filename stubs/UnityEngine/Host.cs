// Stand-in for the Unity player's frame loop, scene loading and input, with the few entries a
// host program (example/ or a test) uses to play Unity's part: register scene builders, load a
// scene, step a frame, feed input, seed Random, name the PlayerPrefs file and reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		internal class Pending {
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int? pendingScene;
		internal static AsyncOperation pendingLoad;
		internal static bool unloading;

		/// <summary>
		/// Where Debug writes, and where OpenURL and Quit print.
		/// </summary>
		public static TextWriter Log = Console.Error;
		public static TextWriter Out = Console.Out;

		/// <summary>
		/// Every error logged, exceptions from the scripts included.
		/// </summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>
		/// The index of the scene loaded last, -1 before any.
		/// </summary>
		public static int Scene { get; private set; } = -1;

		public static void RegisterScene (int index, Action build) { scenes[index] = build; }

		/// <summary>
		/// Destroys every object not kept with DontDestroyOnLoad, dropping them from the lists in one
		/// pass, and builds the scene.
		/// </summary>
		public static void LoadScene (int index) {
			unloading = true;
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) {
					go.Destroy();
				}
			}
			unloading = false;
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			Scene = index;
			Time.timeSinceLevelLoad = 0;
			scenes[index]();
		}

		/// <summary>
		/// The active root objects, in the order they were made.
		/// </summary>
		public static IEnumerable<GameObject> Roots () {
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && go.activeInHierarchy) {
					yield return go;
				}
			}
		}

		public static Component[] Components (GameObject go) { return go.components.ToArray(); }

		/// <summary>
		/// One frame of the given length: Start, triggers, Update, invokes, coroutines, end of frame,
		/// then a scene load that was asked for.
		/// </summary>
		public static void Step (float seconds) {
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			}
			if (Time.timeScale > 0) {
				Triggers();
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) {
					Call(b, "Update");
				}
			}
			foreach (Pending p in invokes.ToArray()) {
				if (p.time <= Time.time) {
					invokes.Remove(p);
					Invoke(p);
				}
			}
			foreach (Coroutine c in routines.ToArray()) {
				if (!c.done && Ready(c)) {
					Advance(c);
				}
			}
			foreach (Coroutine c in routines.ToArray()) {
				if (!c.done && c.waitFor is WaitForEndOfFrame) {
					Advance(c);
				}
			}
			routines.RemoveAll(c => c.done);
			Input.down.Clear();
			if (pendingScene.HasValue) {
				int index = pendingScene.Value;
				AsyncOperation load = pendingLoad;
				pendingScene = null;
				pendingLoad = null;
				LoadScene(index);
				if (load != null) {
					load.progress = 1f;
				}
			}
		}

		public static void KeyDown (KeyCode key) { Input.down.Add(key); }

		/// <summary>
		/// One finger holds every joystick at (x, y); (0, 0) lifts it.
		/// </summary>
		public static void Stick (float x, float y) {
			EasyJoystick.stick = new Vector2(x, y);
			EasyTouch.touchCount = x == 0 && y == 0 ? 0 : 1;
		}

		public static void Swipe (EasyTouch.SwipeType swipe) { EasyTouch.SwipeEnd(new Gesture { swipe = swipe }); }

		public static void Seed (int seed) { Random.generator = new System.Random(seed); }

		/// <summary>
		/// Reads PlayerPrefs from this file and writes every change to it; null keeps them in memory.
		/// </summary>
		public static void PrefsFile (string path) { PlayerPrefs.Load(path); }

		/// <summary>
		/// Destroys everything, forgets the scenes, PlayerPrefs, time, input and the outside
		/// services' state.
		/// </summary>
		public static void Reset () {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null) {
					go.Destroy();
				}
			}
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			routines.Clear();
			invokes.Clear();
			touching.Clear();
			scenes.Clear();
			Errors.Clear();
			pendingScene = null;
			pendingLoad = null;
			Scene = -1;
			PlayerPrefs.Load(null);
			Time.timeScale = 1f;
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Time.frameCount = 0;
			Input.down.Clear();
			Stick(0, 0);
			Seed(0);
			EasyTouch.Reset();
			Everyplay.Reset();
			AdColony.Reset();
		}

		internal static void Register (Component c) {
			if (c is MonoBehaviour b) {
				behaviours.Add(b);
			} else if (c is Collider2D collider) {
				colliders.Add(collider);
			}
		}

		internal static void Unregister (Component c) {
			if (c is MonoBehaviour b) {
				if (!unloading) {
					behaviours.Remove(b);
				}
				StopCoroutines(b);
				invokes.RemoveAll(p => p.owner == b);
			} else if (c is Collider2D collider && !unloading) {
				colliders.Remove(collider);
			}
		}

		static MethodInfo Method (Type type, string name, int parameters) {
			if (!methods.TryGetValue((type, name, parameters), out MethodInfo found)) {
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters().Length == parameters) {
							found = m;
						}
					}
				}
				methods[(type, name, parameters)] = found;
			}
			return found;
		}

		/// <summary>
		/// Calls a message method by name, private ones too; an exception is logged with its stack
		/// trace and the frame goes on.
		/// </summary>
		public static void Call (MonoBehaviour b, string name, object argument = null) {
			MethodInfo m = Method(b.GetType(), name, argument == null ? 0 : 1);
			if (m == null) {
				return;
			}
			try {
				m.Invoke(b, argument == null ? null : new[] { argument });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}

		static void Invoke (Pending p) {
			if (Method(p.owner.GetType(), p.method, 0) == null) {
				Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
				return;
			}
			Call(p.owner, p.method);
		}

		static bool Ready (Coroutine c) {
			if (c.waitFor is WaitForSeconds) {
				return Time.time >= c.until;
			}
			if (c.waitFor is AsyncOperation load) {
				return load.isDone;
			}
			return !(c.waitFor is WaitForEndOfFrame) && c.frame < Time.frameCount;
		}

		/// <summary>
		/// Runs a coroutine to its next yield, into nested enumerators as Unity does.
		/// </summary>
		internal static void Advance (Coroutine c) {
			while (!c.done) {
				IEnumerator top = c.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogError(e);
					more = false;
					c.stack.Clear();
				}
				if (!more) {
					if (c.stack.Count > 0) {
						c.stack.Pop();
					}
					c.done = c.stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator nested) {
					c.stack.Push(nested);
					continue;
				}
				c.waitFor = top.Current;
				c.frame = Time.frameCount;
				if (c.waitFor is WaitForSeconds wait) {
					c.until = Time.time + wait.seconds;
				}
				return;
			}
		}

		internal static void StopCoroutines (MonoBehaviour b) {
			foreach (Coroutine c in routines) {
				if (c.owner == b) {
					c.done = true;
				}
			}
		}

		/// <summary>
		/// Each pair of enabled colliders on active objects that starts to overlap sends
		/// OnTriggerEnter2D to every script on both objects, disabled ones too.
		/// </summary>
		static void Triggers () {
			List<Collider2D> live = colliders.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
			HashSet<Collider2D> on = new HashSet<Collider2D>(live);
			touching.RemoveWhere(pair => !on.Contains(pair.Item1) || !on.Contains(pair.Item2) || !pair.Item1.Overlaps(pair.Item2));
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider2D a = live[i];
					Collider2D b = live[j];
					if (a.gameObject == b.gameObject || touching.Contains((a, b)) || !a.Overlaps(b)) {
						continue;
					}
					touching.Add((a, b));
					Send(a.gameObject, b);
					Send(b.gameObject, a);
				}
			}
		}

		static void Send (GameObject target, Collider2D other) {
			foreach (Component c in target.components.ToArray()) {
				if (c is MonoBehaviour b && b.awoken) {
					Call(b, "OnTriggerEnter2D", other);
				}
			}
		}
	}
}
