// Stand-in for NGUI's UIPanel (clip region), UIGrid (cell size) and SpringPanel (eases a panel to a position).
using UnityEngine;

public class UIPanel : UIRect {

	public Vector2 clipOffset;
	private Vector2 clipSize;
	private float mAlpha = 1f;

	public override float alpha {
		get { return mAlpha; }
		set { mAlpha = value; }
	}

	public void SetRect (float x, float y, float width, float height) {
		clipSize = new Vector2(width, height);
	}

	// An unclipped panel sees the whole screen.
	public Vector2 GetViewSize () {
		if (clipSize.x <= 0f && clipSize.y <= 0f) {
			return new Vector2(Screen.width, Screen.height);
		}
		return clipSize;
	}

	// Nothing is drawn.
	public void SetDirty () {}
}

public class UIGrid : MonoBehaviour {

	public float cellWidth = 200f;
	public float cellHeight = 200f;
}

public class SpringPanel : MonoBehaviour {

	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) {
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	// Eases the panel toward target; clipOffset moves the other way so the clipped area stays put.
	protected void Update () {
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, (float)(1 - System.Math.Exp(-strength * RealTime.deltaTime)));
		bool arrived = (after - target).magnitude < 0.5f;
		if (arrived) {
			after = target;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) {
			panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
		}
		if (arrived) {
			enabled = false;
		}
	}
}
