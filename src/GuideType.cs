/// <summary>
/// Guide stage tags, firstMain through FourPlay, with underlying values 0 to 4.
/// </summary>
public enum GuideType
{
	firstMain,
	firstTask,
	firstPlay,
	SecondPlay,
	FourPlay,
}
