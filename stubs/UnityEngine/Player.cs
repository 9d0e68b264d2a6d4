// Stand-in for the Unity player loop: scenes, frames, script life cycle, messages, coroutines and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		public static float frameTime = 1f / 30f;				// unscaled seconds per frame
		public static int frameCount;							// frames run so far
		public static string resourcesFolder;					// Resources.Load(path) reads <resourcesFolder>/<path>.txt
		public static string prefsFile;							// where PlayerPrefs live
		public static string assetServerFolder;					// where WWW.LoadFromCacheOrDownload finds bundles
		public static bool quitRequested;						// set by Application.Quit
		public static Action<string> log = Console.WriteLine;	// where Debug.Log and print go

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		static List<Object> doomed = new List<Object>();
		static List<GameObject> building;
		static string nextScene;
		static List<AsyncOperation> loading = new List<AsyncOperation>();
		static bool quitSent;
		static int pass;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// The prefab leaves the scene: it neither runs nor is found; Instantiate makes active copies.
		public static void RegisterPrefab(string path, GameObject prefab) {
			prefabs[path] = prefab;
			MakeAsset(prefab);
		}

		internal static void MakeAsset(GameObject prefab) {
			foreach (GameObject go in prefab.Subtree()) {
				go.asset = true;
				go.pendingWake = false;
				objects.Remove(go);
				if (building != null) {
					building.Remove(go);
				}
			}
			Refresh(prefab);
		}

		// One frame: a pending scene load, Start, Update, coroutines, LateUpdate, end-of-frame
		// coroutines, then Destroy, the clock and the input of this frame.
		public static void Step() {
			if (nextScene != null) {
				string scene = nextScene;
				nextScene = null;
				Load(scene);
			}
			Time.deltaTime = frameTime * Time.timeScale;
			foreach (MonoBehaviour b in Running()) {
				if (!b.started && b.onEnabled && !b.destroyed) {
					b.started = true;
					Call(b, "Start", null, false);
				}
			}
			// This loop never calls FixedUpdate or OnGUI. Unity's loop also runs FixedUpdate
			// before Update, and OnGUI after LateUpdate.
			foreach (MonoBehaviour b in Running()) {
				if (b.started && b.onEnabled && !b.destroyed) {
					Call(b, "Update", null, false);
				}
			}
			RunCoroutines(false);
			foreach (MonoBehaviour b in Running()) {
				if (b.started && b.onEnabled && !b.destroyed) {
					Call(b, "LateUpdate", null, false);
				}
			}
			RunCoroutines(true);
			// Here only OnApplicationQuit is sent, and the objects stay. When Unity quits, it also
			// disables and destroys every object, calling OnDisable and OnDestroy. In this loop
			// that happens only on Reset.
			if (quitRequested && !quitSent) {
				quitSent = true;
				foreach (GameObject go in objects.ToArray()) {
					Send(go, "OnApplicationQuit", null, false);
				}
			}
			while (doomed.Count > 0) {
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list) {
					if (!o.destroyed) {
						DestroyNow(o);
					}
				}
			}
			objects.RemoveAll(go => go.destroyed);
			routines.RemoveAll(c => c.done);
			PlayerPrefs.Flush();
			Time.realtimeSinceStartup += frameTime;
			frameCount++;
			Input.EndFrame();
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Ceiling(seconds / frameTime - 1e-3);
			for (int i = 0; i < frames; i++) {
				Step();
			}
		}

		// Destroys every object and starts the clock again; registered scenes and prefabs stay.
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null) {
					DestroyNow(go);
				}
			}
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			loading.Clear();
			building = null;
			nextScene = null;
			quitRequested = quitSent = false;
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			Application.loadedLevelName = "";
			PlayerPrefs.Flush();
			PlayerPrefs.Forget();
			Caching.Clear();
		}

		internal static void LoadLevel(string name, AsyncOperation op) {
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			nextScene = name;
			if (op != null) {
				loading.Add(op);
			}
		}

		// Objects made by the builder wake (Awake, OnEnable) in creation order once it returns.
		static void Load(string name) {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null && !go.keep) {
					DestroyNow(go);
				}
			}
			objects.RemoveAll(go => go.destroyed);
			Application.loadedLevelName = name;
			building = new List<GameObject>();
			try {
				scenes[name]();
			} catch (Exception e) {
				LogException(e);
			}
			List<GameObject> made = building;
			building = null;
			foreach (GameObject go in made) {
				go.pendingWake = false;
			}
			Woken(made);
			foreach (AsyncOperation op in loading) {
				op.done = true;
			}
			loading.Clear();
		}

		internal static void Created(GameObject go) {
			objects.Add(go);
			Added(go);
		}

		internal static void Added(GameObject go) {
			if (building != null && !go.asset) {
				if (!go.pendingWake) {
					go.pendingWake = true;
					building.Add(go);
				}
			} else {
				UpdateState(go);
			}
		}

		internal static void Woken(List<GameObject> made) {
			if (building == null) {
				foreach (GameObject go in made) {
					UpdateState(go);
				}
			}
		}

		internal static void Refresh(GameObject root) {
			foreach (GameObject go in root.Subtree()) {
				UpdateState(go);
			}
		}

		// Brings each script in step with whether it should run: Awake once, then OnEnable /
		// OnDisable as the object and the script turn on and off.
		internal static void UpdateState(GameObject go) {
			if (go == null) {
				return;
			}
			foreach (Component c in go.comps.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) {
					continue;
				}
				bool live = go.activeInHierarchy;
				if (live && !b.awoken) {
					if (go.pendingWake) {
						continue;
					}
					b.awoken = true;
					Call(b, "Awake", null, false);
					live = go.activeInHierarchy && !b.destroyed;
				}
				if (live && b.awoken && b.enabled && !b.onEnabled) {
					b.onEnabled = true;
					Call(b, "OnEnable", null, false);
				} else if (!(live && b.enabled) && b.onEnabled) {
					b.onEnabled = false;
					Call(b, "OnDisable", null, false);
				}
				if (!go.activeInHierarchy) {
					StopCoroutines(b);
				}
			}
		}

		static List<MonoBehaviour> Running() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				if (!go.destroyed) {
					foreach (Component c in go.comps) {
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.onEnabled) {
							list.Add(b);
						}
					}
				}
			}
			return list;
		}

		internal static void Send(GameObject go, string message, object value, bool hasValue) {
			if (go.destroyed || !go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.comps.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					Call((MonoBehaviour)c, message, value, hasValue);
				}
			}
		}

		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// The message method of the most derived class that declares one by that name, private or not.
		internal static MethodInfo Method(Type type, string name, bool hasValue) {
			Dictionary<string, MethodInfo> known;
			if (!methods.TryGetValue(type, out known)) {
				methods[type] = known = new Dictionary<string, MethodInfo>();
			}
			string key = hasValue ? name + "(value)" : name;
			MethodInfo found;
			if (known.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					int n = m.GetParameters().Length;
					if (m.Name == name && n <= 1 && (found == null || (n == 1) == hasValue)) {
						found = m;
					}
				}
			}
			known[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour b, string message, object value, bool hasValue) {
			MethodInfo m = Method(b.GetType(), message, hasValue);
			if (m == null) {
				return;
			}
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				args = new object[] { hasValue ? value : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try {
				IEnumerator routine = m.Invoke(b, args) as IEnumerator;
				if (routine != null) {
					b.StartCoroutine(routine);
				}
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			} catch (ArgumentException e) {
				LogException(e);
			}
		}

		internal static void LogException(Exception e) { log("Exception: " + e); }

		// A coroutine goes on after null (next frame), WaitForEndOfFrame (after LateUpdate),
		// a nested routine (when it ends), a WWW or an AsyncOperation (when done).
		static void RunCoroutines(bool endOfFrame) {
			pass++;
			foreach (Coroutine c in routines.ToArray()) {
				if (c.done || c.pass == pass) {
					continue;
				}
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) {
					c.done = true;
					continue;
				}
				object w = c.wait;
				bool ready;
				if (w is WaitForEndOfFrame) {
					ready = endOfFrame;
				} else if (endOfFrame) {
					ready = false;
				} else if (w is Coroutine) {
					ready = ((Coroutine)w).done;
				} else if (w is WWW) {
					ready = ((WWW)w).isDone;
				} else if (w is AsyncOperation) {
					ready = ((AsyncOperation)w).isDone;
				} else {
					ready = c.frame < frameCount;
				}
				if (ready) {
					Advance(c);
				}
			}
		}

		internal static void Advance(Coroutine c) {
			c.pass = pass;
			bool more = false;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				LogException(e);
			}
			if (!more) {
				c.done = true;
				if (c.parent != null && !c.parent.done && c.parent.wait == c) {
					Advance(c.parent);
				}
				return;
			}
			object w = c.routine.Current;
			if (w is IEnumerator) {
				w = c.owner.StartCoroutine((IEnumerator)w);
			}
			if (w is Coroutine) {
				((Coroutine)w).parent = c;
			}
			c.wait = w;
			c.frame = frameCount;
		}

		internal static void StopCoroutines(MonoBehaviour b) {
			foreach (Coroutine c in routines) {
				if (ReferenceEquals(c.owner, b)) {
					c.done = true;
				}
			}
		}

		internal static void DestroyLater(Object o) {
			if (o != null && !doomed.Contains(o)) {
				doomed.Add(o);
			}
		}

		// OnDisable then OnDestroy for the scripts that woke; the object then reads as null.
		internal static void DestroyNow(Object o) {
			GameObject target = o as GameObject;
			Component part = o as Component;
			if (part is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + part.name + "'.");
				return;
			}
			List<MonoBehaviour> dying = new List<MonoBehaviour>();
			List<GameObject> gone = target != null ? target.Subtree() : new List<GameObject>();
			foreach (GameObject go in gone) {
				foreach (Component c in go.comps) {
					if (c is MonoBehaviour) {
						dying.Add((MonoBehaviour)c);
					}
				}
			}
			if (part is MonoBehaviour) {
				dying.Add((MonoBehaviour)part);
			}
			foreach (MonoBehaviour b in dying) {
				if (b.onEnabled) {
					b.onEnabled = false;
					Call(b, "OnDisable", null, false);
				}
			}
			foreach (MonoBehaviour b in dying) {
				if (b.awoken && !b.destroyed) {
					Call(b, "OnDestroy", null, false);
				}
				StopCoroutines(b);
			}
			foreach (GameObject go in gone) {
				go.destroyed = true;
				foreach (Component c in go.comps) {
					c.destroyed = true;
				}
			}
			if ((object)target != null) {
				target.transform.Detach();
			}
			if ((object)part != null) {
				part.gameObject.comps.Remove(part);
			}
			o.destroyed = true;
		}
	}
}
