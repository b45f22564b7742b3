/// <summary>
/// Due when the startup info holds a running mob that the player has not seen yet (its id is not
/// the last known one) and has not completed.
/// </summary>
public class NewMobAvailableEvaluator : IncentiveEvaluator
{
	public override bool Evaluate()
	{
		if (StartupInfoManager.StartupInfo == null)
		{
			return false;
		}
		FredMobData mob = StartupInfoManager.StartupInfo.mobCurrent;
		return mob != null && !mob.Ended && mob.ChallengeId != FredMobCompletedMobs.GetLastKnownMobId() &&
			!FredMobCompletedMobs.IsCompletedMob(mob.ChallengeId);
	}
}
