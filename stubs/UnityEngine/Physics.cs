// Stand-in for UnityEngine's physics queries: Raycast against the active box colliders.

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
	}

	// A box of size around center, in the object's own space.
	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Distance along a world ray (unit direction) to where it enters the box, or -1.
		internal float Hit(Vector3 origin, Vector3 direction, out Vector3 normal) {
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(origin);
			Vector3 d = t.InverseTransformPoint(origin + direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : (i == 1 ? o.y : o.z);
				float di = i == 0 ? d.x : (i == 1 ? d.y : d.z);
				float ci = i == 0 ? center.x : (i == 1 ? center.y : center.z);
				float hi = Mathf.Abs(i == 0 ? size.x : (i == 1 ? size.y : size.z)) / 2;
				if (Mathf.Abs(di) < 1e-12f) {
					if (oi < ci - hi || oi > ci + hi) {
						return -1;
					}
					continue;
				}
				float t1 = (ci - hi - oi) / di, t2 = (ci + hi - oi) / di;
				if (t1 > t2) {
					float s = t1; t1 = t2; t2 = s;
				}
				if (t1 > near) {
					near = t1;
					axis = i;
				}
				far = Mathf.Min(far, t2);
			}
			if (!(near <= far) || near < 0) {
				return -1;
			}
			float di2 = axis == 0 ? d.x : (axis == 1 ? d.y : d.z);
			Vector3 n = axis == 0 ? Vector3.right : (axis == 1 ? Vector3.up : Vector3.forward);
			normal = (t.rotation * (di2 > 0 ? -n : n)).normalized;
			return near;
		}
	}

	public static class Physics {
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		// The nearest enabled box collider on an active object whose layer is in the mask; a ray
		// starting inside a box does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			if (direction == Vector3.zero) {
				return false;
			}
			float best = distance;
			foreach (GameObject go in Player.objects) {
				if (go.destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.comps) {
					BoxCollider box = c as BoxCollider;
					Vector3 normal;
					if (box == null || !box.enabled) {
						continue;
					}
					float d = box.Hit(origin, direction, out normal);
					if (d >= 0 && d <= best) {
						best = d;
						hitInfo.collider = box;
						hitInfo.distance = d;
						hitInfo.point = origin + direction * d;
						hitInfo.normal = normal;
					}
				}
			}
			return hitInfo.collider != null;
		}
	}
}
