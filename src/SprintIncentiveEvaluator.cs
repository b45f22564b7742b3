/// <summary>
/// Due when the player travelled in the last run without sprinting at all.
/// </summary>
public class SprintIncentiveEvaluator : IncentiveEvaluator
{
	public override bool Evaluate()
	{
		PlayerAvatar avatar = CharHelper.GetAvatar();
		return avatar != null && avatar.flags.travelledDistance > 0f && avatar.flags.sprintingDistance <= 0f;
	}
}
