// Stand-in for UnityEngine's Transform: the hierarchy and local/world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Vector3 lpos = Vector3.zero, lscale = Vector3.one;
		Quaternion lrot = Quaternion.identity;
		Transform par;
		internal List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position, rotation and size.
		public Transform parent {
			get { return par; }
			set {
				if ((object)value == (object)par) {
					return;
				}
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Link(value);
				position = p;
				rotation = r;
				Vector3 ps = par == null ? Vector3.one : par.lossyScale;
				lscale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Player.Refresh(gameObject);
			}
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		void Link(Transform p) {
			if (par != null) {
				par.children.Remove(this);
			}
			par = p;
			if (p != null) {
				p.children.Add(this);
			}
		}

		// Places a fresh copy under p with src's local pose.
		internal void Adopt(Transform p, Transform src) {
			Link(p);
			lpos = src.lpos;
			lrot = src.lrot;
			lscale = src.lscale;
		}

		internal void Detach() {
			if (par != null) {
				par.children.Remove(this);
			}
		}

		public Transform root { get { return par == null ? this : par.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A direct child by name, or a path "a/b" of names; inactive children count too.
		public Transform Find(string name) {
			Transform at = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in at.children) {
					if (c.name == part) {
						next = c;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				at = next;
			}
			return at;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return par == null ? lpos : par.TransformPoint(lpos); }
			set { lpos = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return par == null ? lrot : par.rotation * lrot; }
			set { lrot = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return par == null ? lscale : Vector3.Scale(par.lossyScale, lscale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		/// <summary>
		/// Unity's Transform also lets up and right be set, turning the object to face that way;
		/// this stub gives them getters only.
		/// </summary>
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) {
			p = lpos + lrot * Vector3.Scale(lscale, p);
			return par == null ? p : par.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			if (par != null) {
				p = par.InverseTransformPoint(p);
			}
			p = Quaternion.Inverse(lrot) * (p - lpos);
			return new Vector3(p.x / lscale.x, p.y / lscale.y, p.z / lscale.z);
		}

		// Turns about the object's own axes by Euler angles in degrees.
		public void Rotate(Vector3 eulerAngles) { lrot = lrot * Quaternion.Euler(eulerAngles); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) {
				rotation = Quaternion.LookRotation(d);
			}
		}
	}
}
