/// <summary>
/// Due while the player's adrenaline bonus cap is between minBonusCap and maxBonusCap.
/// </summary>
public class AdrenalineBonusCapEvaluator : IncentiveEvaluator
{
	private int minBonusCap;
	private int maxBonusCap;

	public AdrenalineBonusCapEvaluator(int minBonusCap, int maxBonusCap)
	{
		this.minBonusCap = minBonusCap;
		this.maxBonusCap = maxBonusCap;
	}

	public override bool Evaluate()
	{
		int bonusCap = GameDataBase<GameData>.Instance.BonusCap;
		return bonusCap >= minBonusCap && bonusCap <= maxBonusCap;
	}
}
