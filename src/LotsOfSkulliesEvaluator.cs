/// <summary>
/// Due when the player holds at least amount skullies (with hardCash: bucks).
/// </summary>
public class LotsOfSkulliesEvaluator : IncentiveEvaluator
{
	private int amount;
	private bool hardCash;

	public LotsOfSkulliesEvaluator(int amount, bool hardCash)
	{
		this.amount = amount;
		this.hardCash = hardCash;
	}

	public override bool Evaluate()
	{
		GameData gameData = GameDataBase<GameData>.Instance;
		return (hardCash ? gameData.PlayerHardCash : gameData.PlayerSoftCash) >= amount;
	}
}
