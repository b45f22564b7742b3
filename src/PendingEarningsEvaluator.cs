/// <summary>
/// Due while the player has earnings waiting to be credited (the popup credits them).
/// </summary>
public class PendingEarningsEvaluator : IncentiveEvaluator
{
	public override bool Evaluate()
	{
		return GameDataBase<GameData>.Instance != null && GameDataBase<GameData>.Instance.PendingEarning > 0;
	}
}
