/// <summary>
/// The prize of a finished mob: a reward type, the shop item id as text (for SHOP_ITEM and
/// SCARF) and an amount.
/// </summary>
public class FredMobRewardData
{
	public FredMobRewardType RewardType = FredMobRewardType.NONE;

	public string RewardItemId = string.Empty;

	public int RewardItemCount;
}
