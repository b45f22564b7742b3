using System;

/// <summary>
/// One mob (a timed online challenge) as the server describes it: its id, texts and icon, the
/// objective and the progress made towards it, when it started and how long it lasts, and its
/// prize. StartDate is in Unix seconds (UTC).
/// </summary>
[Serializable]
public class FredMobData
{
	public int ChallengeId;

	public string DefTitle = string.Empty;

	public string DefSubtitle = string.Empty;

	public string IconGroup = string.Empty;

	public string IconId = string.Empty;

	public int QualifCurrent;

	public int QualifObjective;

	public double StartDate;

	public double ChallengeDurationInDays;

	public FredMobRewardType RewardType = FredMobRewardType.NONE;

	public string RewardItemId = string.Empty;

	public int RewardItemCount;

	/// <summary>
	/// Time left until the mob ends; negative once it has ended.
	/// </summary>
	public TimeSpan RemainingTime
	{
		get { return DateUtil.ConvertToDateTime(this.StartDate).AddDays(this.ChallengeDurationInDays) - DateTime.UtcNow; }
	}

	public bool Ended
	{
		get { return this.RemainingTime.Ticks < 0; }
	}
}
