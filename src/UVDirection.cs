/// <summary>
/// Axis choices for MySky's texture scrolling: X only, Y only, or both.
/// </summary>
public enum UVDirection
{
	X,
	Y,
	XY,
}
