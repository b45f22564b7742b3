/// <summary>
/// Explicit shop ids: None -1, characters 1–11, then groups at 101–107 and 200–203. Listing order
/// is not numeric order.
/// </summary>
public enum ShopItemId
{
	None = -1,
	Fred = 1,
	Ogama_Ladder = 2,
	Haward_Sparks = 3,
	Emotika_Diva = 4,
	M_Gandalfi = 5,
	Martin_Castor = 6,
	Outrageous_B = 7,
	Crash_T_Dummy = 8,
	Lebron = 9,
	Mental_Dude = 10,
	Zombie_Fred = 11,
	Shield = 200,
	Head_Start = 201,
	Resurrect = 202,
	Lucky_Charm = 203,
	Health = 101,
	Meteor = 102,
	Post_Mortem = 103,
	Slow_Motion = 104,
	Treasure = 105,
	Force_Push = 106,
	Portal = 107,
}
