/// <summary>
/// Track item kinds: None 0, then Coin 1 through Nitro 17.
/// </summary>
public enum ItemType
{
	None = 0,
	Coin,
	Trap,
	Special,
	Warp,
	Portal,
	Life,
	Shield,
	MysteryBox,
	Buck,
	Platform,
	Fuel,
	Treasure,
	Fruit,
	Cake,
	Chicken,
	Breakable,
	Nitro
};
