/// <summary>
/// Identifiers for menu screens, valued 0 through 11 in declaration order.
/// </summary>
public enum MenuType
{
	main,
	myProfile,
	doomMode,
	comMode,
	speMode,
	task,
	gunShop,
	itemShop,
	moneyShop,
	combine,
	reward,
	first,
}
