/// <summary>
/// Choices read by AdjustPositionX to pick which component's width it scales.
/// </summary>
public enum AdjustType
{
	none,
	adjustScale,
	adjustSprite,
	adjustPanel,
	adjustGird,
	adjustTweenPosition,
}
