using UnityEngine;

/// <summary>
/// Registers a button with NGUI's UIEventListener, so that a touch on it reaches the listener with
/// the button's id.
/// </summary>
public class GameHelper
{
	public static void InitButtonClickListener(GameObject button, int buttonId, OnButtonClickListener listener)
	{
		UIEventListener.Get(button).onClick = delegate(GameObject go)
		{
			listener.OnButtonClick(buttonId);
		};
	}

	public static void InitButtonPressListener(GameObject button, int buttonId, OnButtonPressListener listener)
	{
		UIEventListener.Get(button).onPress = delegate(GameObject go, bool isPressed)
		{
			if (isPressed)
			{
				listener.OnButtonPressDown(buttonId);
			}
			else
			{
				listener.OnButtonPressUp(buttonId);
			}
		};
	}
}
