/// <summary>
/// Due when the player has unlocked a harder difficulty than the one of the last run.
/// </summary>
public class ChangeDifficultyEvaluator : IncentiveEvaluator
{
	public override bool Evaluate()
	{
		return LevelUpManager.IsAvailable() && LevelUpManager.Instance.UnlockedLevel > LevelStartPreferences.Difficulty;
	}
}
