/// <summary>
/// Reward kinds; NONE is -1, so real rewards run 0 to 8.
/// </summary>
public enum FredMobRewardType
{
	NONE = -1,
    BUCKS = 0,
    SKULLIES = 1,
    SHOP_ITEM = 2,
    SHIELD = 3,
    RESURRECT = 4,
    SAFETY_SPRING = 5,
    CLOVER = 6,
    SCARF = 7,
    EARLY_START = 8
}
