/// <summary>
/// Window kinds, valued 0 for energy to 7 for level.
/// </summary>
public enum WindowType
{
	energy,
	money,
	reward,
	gem,
	notification,
	rate,
	reset,
	level,
}
