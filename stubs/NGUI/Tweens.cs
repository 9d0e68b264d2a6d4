// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenRotation, TweenAlpha), run in Update on the unscaled frame step.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {

	public enum Style {
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1f;
	private float factor;
	private int direction = 1;

	protected void Update () {
		factor += direction * (duration > 0f ? RealTime.deltaTime / duration : 1f);
		bool finished = false;
		if (direction > 0 ? factor >= 1f : factor <= 0f) {
			if (style == Style.Loop) {
				factor -= direction;
			} else if (style == Style.PingPong) {
				factor = direction > 0 ? 2f - factor : -factor;
				direction = -direction;
			} else {
				finished = true;
			}
		}
		factor = System.Math.Max(0f, System.Math.Min(1f, factor));
		Sample(factor);
		if (finished) {
			enabled = false;
		}
	}

	public void ResetToBeginning () {
		factor = 0f;
		direction = 1;
		Sample(0f);
	}

	public void PlayForward () {
		direction = 1;
		enabled = true;
	}

	protected abstract void Sample (float f);
}

public class TweenPosition : UITweener {

	public Vector3 from;
	public Vector3 to;

	protected override void Sample (float f) {
		transform.localPosition = Vector3.Lerp(from, to, f);
	}
}

public class TweenScale : UITweener {

	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample (float f) {
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}

public class TweenRotation : UITweener {

	public Vector3 from;
	public Vector3 to;

	protected override void Sample (float f) {
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
	}
}

public class TweenAlpha : UITweener {

	public float from = 1f;
	public float to = 1f;

	protected override void Sample (float f) {
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) {
			rect.alpha = from + (to - from) * f;
		}
	}
}
