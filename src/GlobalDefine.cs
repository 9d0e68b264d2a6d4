using UnityEngine;

/// <summary>
/// What the device can afford: a small screen skips bullet holes and trails, a device without
/// image effects skips the motion blur.
/// </summary>
public class GlobalDefine
{
	public static bool IsSmallPhone()
	{
		return Mathf.Max(Screen.width, Screen.height) < 800;
	}

	public static bool IsGoodPhone()
	{
		return SystemInfo.supportsImageEffects;
	}
}
