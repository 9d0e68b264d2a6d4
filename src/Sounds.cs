/// <summary>
/// Names of sound effects, valued from 0 for butime to 22 for turnOnAwp.
/// </summary>
public enum Sounds
{
	butime,
	button,
	buyGun,
	endCheck,
	levelUp,
	move,
	reloadAwpAndRefile,
	reloadHand,
	reloadRush,
	selectGun,
	shotAwp,
	shotHand,
	shotRefile,
	shotRush,
	targetUpAndDown,
	timeEnd,
	roll,
	getMoney,
	getReward,
	defeat,
	target,
	victory,
	turnOnAwp,
}
