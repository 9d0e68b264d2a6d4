// Stand-in for Unity Standard Assets' MotionBlur image effect: holds its settings; with no GPU it draws nothing.
using UnityEngine;

public class MotionBlur : ImageEffectBase {

	public float blurAmount = 0.8f;
}
