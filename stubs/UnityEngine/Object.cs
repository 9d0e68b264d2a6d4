// Stand-in for UnityEngine's Object: names, null after Destroy, Instantiate as a deep copy, scene-wide searches.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Only HideAndDontSave is defined here. Unity's HideFlags also has None and the single flags
	/// that HideAndDontSave combines.
	/// </summary>
	public enum HideFlags { HideAndDontSave = 13 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0;

		public RequireComponent(Type type) { m_Type0 = type; }
	}

	public class AddComponentMenu : Attribute {
		/// <summary>
		/// The menu name is dropped here, while Unity's attribute keeps it.
		/// </summary>
		public AddComponentMenu(string menuName) {}
	}

	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string m_name = "";
		public HideFlags hideFlags;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Player.DestroyLater(obj); }
		public static void DestroyImmediate(Object obj) {
			if (!IsNull(obj)) {
				Player.DestroyNow(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) {
				go.transform.root.gameObject.keep = true;
			}
		}

		// Active objects of the type (GameObjects or components), in creation order.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Player.objects) {
				if (go.destroyed || !go.activeInHierarchy) {
					continue;
				}
				if (type.IsInstanceOfType(go)) {
					found.Add(go);
				}
				foreach (Component c in go.comps) {
					if (type.IsInstanceOfType(c)) {
						found.Add(c);
					}
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Clone(original, true, position, rotation);
		}
		public static Object Instantiate(Object original) {
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		// Copies the hierarchy with its components; references inside it point at the copies. A prefab's copy is active.
		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation) {
			if (IsNull(original)) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(src, null, map, made);
			root.name = src.name + "(Clone)";
			if (src.asset) {
				root.self = true;
			}
			Transform t = root.transform;
			t.position = placed ? position : src.transform.position;
			t.rotation = placed ? rotation : src.transform.rotation;
			foreach (KeyValuePair<object, object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			Player.Woken(made);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made) {
			GameObject go = new GameObject(src.name);
			made.Add(go);
			go.layer = src.layer;
			go.self = src.self;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.Adopt(parent, src.transform);
			foreach (Component c in src.comps) {
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.go = go;
					go.comps.Add(n);
					map[c] = n;
				}
			}
			for (int i = 0; i < src.transform.childCount; i++) {
				CopyTree(src.transform.GetChild(i).gameObject, go.transform, map, made);
			}
			return go;
		}

		/// <summary>
		/// Every instance field not marked NonSerialized is copied here, private ones included. A
		/// field holding a list or a plain class object is shared with the original rather than
		/// copied. Unity copies private fields only when they have SerializeField, and it gives the
		/// clone its own copy of serialized lists and classes.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) {
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map) {
			object copy;
			if (value != null && map.TryGetValue(value, out copy)) {
				return copy;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1) {
				Array result = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType) {
					for (int i = 0; i < array.Length; i++) {
						result.SetValue(Remap(array.GetValue(i), map), i);
					}
				}
				return result;
			}
			return value;
		}
	}
}
