// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UILabel, UIAtlas): they hold their values; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour {

	/// <summary>
	/// NGUI's AnchorPoint is a class that also holds a target and a relative offset; this struct
	/// holds only absolute, and copies don't share.
	/// </summary>
	public struct AnchorPoint {
		public int absolute;
	}

	public AnchorPoint leftAnchor;
	public AnchorPoint rightAnchor;
	public AnchorPoint topAnchor;
	public AnchorPoint bottomAnchor;

	public abstract float alpha { get; set; }

	// The nearest rect above this one.
	public UIRect parent {
		get {
			for (Transform t = transform.parent; t != null; t = t.parent) {
				UIRect rect = t.GetComponent<UIRect>();
				if (rect != null) {
					return rect;
				}
			}
			return null;
		}
	}
}

public class UIWidget : UIRect {

	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public float aspectRatio = 1f;

	public override float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public void SetDimensions (int w, int h) {
		width = w;
		height = h;
	}

	// Nothing is drawn.
	public void MakePixelPerfect () {}

	public void MarkAsChanged () {}
}

public class UISprite : UIWidget {

	public UIAtlas atlas;
	public string spriteName;
	private float mFillAmount = 1f;

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = System.Math.Max(0f, System.Math.Min(1f, value)); }
	}
}

public class UILabel : UIWidget {

	public string text = "";
}

public class UIAtlas : MonoBehaviour {
}
