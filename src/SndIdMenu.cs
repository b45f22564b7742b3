/// <summary>
/// Sound ids for the menu scenes: each value is the index of its entry in SoundListMenu.
/// </summary>
public enum SndIdMenu
{
	SND_MENU_CLICK = 5,
	SND_MENU_PURCHASE = 6,
	SND_MENU_STAR2_01 = 7,
	SND_MENU_POP_IN = 8
};
