/// <summary>
/// Kinds of notices, valued 0 to 2.
/// </summary>
public enum Notification
{
	Energy,
	DailyReward,
	HintLogin,
}
