/// <summary>
/// Due while a shop item's upgrade level is between minLevel and maxLevel (0: not bought); with
/// affordable, only when the player can also pay for the item's next level.
/// </summary>
public class ShopItemUpgradeLevelEvaluator : IncentiveEvaluator
{
	private int itemId;
	private int minLevel;
	private int maxLevel;
	private bool affordable;

	public ShopItemUpgradeLevelEvaluator(int itemId, int minLevel, int maxLevel, bool affordable)
	{
		this.itemId = itemId;
		this.minLevel = minLevel;
		this.maxLevel = maxLevel;
		this.affordable = affordable;
	}

	public override bool Evaluate()
	{
		int level = GameDataBase<GameData>.Instance.GetItemUpgrades(itemId);
		if (level < minLevel || level > maxLevel)
		{
			return false;
		}
		return !affordable || MonoBehaviorSingletonCreate<Shop>.Instance.CheckMoney(itemId);
	}
}
