/// <summary>
/// Due while an active mission that is not completed carries a tag.
/// </summary>
public class TagMissionEvaluator : IncentiveEvaluator
{
	public override bool Evaluate()
	{
		if (!MissionsManager.IsAvailable())
		{
			return false;
		}
		MissionsManager missions = MissionsManager.Instance;
		for (int i = 0; i < missions.GetActiveMissionsSlotsCount(); i++)
		{
			Mission mission = missions.GetActiveMission(i);
			if (mission != null && !mission.completed && mission.HasTag())
			{
				return true;
			}
		}
		return false;
	}
}
