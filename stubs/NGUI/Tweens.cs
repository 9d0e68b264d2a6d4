// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenRotation, TweenAlpha), run in Update on the unscaled frame step.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {

	public float duration = 1f;
	private float factor;

	/// <summary>
	/// Plays once and linearly; NGUI tweens also offer loop and ping-pong styles, a start delay and
	/// an easing curve.
	/// </summary>
	protected void Update () {
		factor = System.Math.Min(1f, factor + (duration > 0f ? RealTime.deltaTime / duration : 1f));
		Sample(factor);
		if (factor >= 1f) {
			enabled = false;
		}
	}

	public void ResetToBeginning () {
		factor = 0f;
		Sample(0f);
	}

	public void PlayForward () {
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
