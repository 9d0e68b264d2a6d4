// Stand-in for NGUI's UIButton (normal sprite and colour) and UIEventListener (touch messages to delegates).
using UnityEngine;

public class UIButton : MonoBehaviour {

	private string mNormalSprite;
	private Color mDefaultColor = Color.white;

	// Always in its normal state: the sprite and colour show at once.
	public string normalSprite {
		get { return mNormalSprite; }
		set {
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) {
				sprite.spriteName = value;
			}
		}
	}

	public Color defaultColor {
		get { return mDefaultColor; }
		set {
			mDefaultColor = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) {
				widget.color = value;
			}
		}
	}
}

public class UIEventListener : MonoBehaviour {

	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);

	// Delegates are not copied to a clone, as in Unity.
	[System.NonSerialized] public VoidDelegate onClick;
	[System.NonSerialized] public BoolDelegate onPress;

	public static UIEventListener Get (GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) {
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	void OnClick () {
		if (onClick != null) {
			onClick(gameObject);
		}
	}

	void OnPress (bool isPressed) {
		if (onPress != null) {
			onPress(gameObject, isPressed);
		}
	}
}
