/// <summary>
/// Due when the last run ended with Grimmy (the reaper) catching the player.
/// </summary>
public class LeaveGrimmyBehindEvaluator : IncentiveEvaluator
{
	public override bool Evaluate()
	{
		return GameLogic._DeathType == AvatarDeathType.KilledByReaper;
	}
}
