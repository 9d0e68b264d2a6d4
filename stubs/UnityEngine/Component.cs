// Stand-in for UnityEngine's Component and Behaviour: the parts attached to a GameObject.
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }

		public Camera camera { get { return go.GetComponent<Camera>(); } }
		public Light light { get { return go.GetComponent<Light>(); } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
	}

	public class Behaviour : Component {
		bool m_enabled = true;

		// Scripts get OnEnable / OnDisable when this changes on an active object.
		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled != value) {
					m_enabled = value;
					Player.UpdateState(go);
				}
			}
		}
	}
}
