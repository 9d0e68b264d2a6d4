/// <summary>
/// Modes a level can run in, valued 0 to 4 in declaration order.
/// </summary>
public enum Leveltype
{
	CommonMode,
	SaveMode,
	EndlessMode,
	GoldMode,
	BossMode,
}
