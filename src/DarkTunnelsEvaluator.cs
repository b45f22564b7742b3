/// <summary>
/// Due while the dark tunnels world is not bought and the player can pay for it.
/// </summary>
public class DarkTunnelsEvaluator : IncentiveEvaluator
{
	private int worldId;

	public DarkTunnelsEvaluator(int worldId)
	{
		this.worldId = worldId;
	}

	public override bool Evaluate()
	{
		return !GameDataBase<GameData>.Instance.IsItemPurchased(worldId) && MonoBehaviorSingletonCreate<Shop>.Instance.CheckMoney(worldId);
	}
}
