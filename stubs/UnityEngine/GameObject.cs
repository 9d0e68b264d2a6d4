// Stand-in for UnityEngine's GameObject: components, Unity 4 activation (active, SetActiveRecursively), messages, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal bool self = true, keep, asset, pendingWake;
		[NonSerialized] Transform t;
		/// <summary>
		/// Any int is kept as the layer in this stub, unlike Unity, which accepts only layers 0 to
		/// 31.
		/// </summary>
		public int layer;

		public GameObject(string name, params Type[] components) {
			this.name = name;
			t = new Transform();
			t.go = this;
			comps.Add(t);
			Player.Created(this);
			foreach (Type type in components) {
				AddComponent(type);
			}
		}

		public Transform transform { get { return t; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy {
			get { return self && (t.parent == null ? !asset : t.parent.gameObject.activeInHierarchy); }
		}

		// Unity 4: reading tells whether the object is active in the scene; setting changes this object only.
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) {
			if (self != value) {
				self = value;
				Player.Refresh(this);
			}
		}

		public void SetActiveRecursively(bool state) {
			foreach (GameObject go in Subtree()) {
				go.self = state;
			}
			Player.Refresh(this);
		}

		internal List<GameObject> Subtree() {
			List<GameObject> list = new List<GameObject>();
			list.Add(this);
			for (int i = 0; i < list.Count; i++) {
				foreach (Transform child in list[i].t.children) {
					list.Add(child.gameObject);
				}
			}
			return list;
		}

		public T GetComponent<T>() {
			foreach (Component c in comps) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in comps) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in comps) {
				if (c.GetType().Name == type) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in comps) {
				if (c is T) {
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> list = new List<T>();
			foreach (GameObject go in Subtree()) {
				if (includeInactive || go.activeInHierarchy) {
					list.AddRange(go.GetComponents<T>());
				}
			}
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Adds the components it requires first; wakes it at once unless a scene is being built.
		public Component AddComponent(Type type) {
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(need.m_Type0) == null) {
					AddComponent(need.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			Player.Added(this);
			return c;
		}

		// Calls the method on every script of an active object; one argument at most.
		public void SendMessage(string methodName) { Player.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Player.Send(this, methodName, value, true); }

		// An active object by name, or by a path "a/b" of names down the hierarchy.
		public static GameObject Find(string name) {
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Player.objects) {
				if (go.destroyed || go.name != path[0] || !go.activeInHierarchy) {
					continue;
				}
				Transform found = go.t;
				for (int i = 1; i < path.Length && found != null; i++) {
					found = found.Find(path[i]);
				}
				if (found != null && found.gameObject.activeInHierarchy) {
					return found.gameObject;
				}
			}
			return null;
		}
	}
}
