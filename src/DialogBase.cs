/// <summary>
/// Declares one setup method, initDialog, for types that act as dialogs.
/// </summary>
public interface DialogBase
{
	void initDialog();
}
