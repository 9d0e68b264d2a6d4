/// <summary>
/// Callback pair for pressing and releasing a button, each given the button's integer id.
/// </summary>
public interface OnButtonPressListener
{
	void OnButtonPressDown(int buttonId);
	void OnButtonPressUp(int buttonId);
}
