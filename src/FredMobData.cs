using System;

/// <summary>
/// One mob (a timed online challenge) as the server describes it: its id, texts and icon, the
/// objective and the progress made towards it, when it started and how long it lasts, its prize,
/// and the requirements of its runs. StartDate is in Unix seconds (UTC).
/// </summary>
[Serializable]
public class FredMobData
{
	public int ChallengeId;

	public string DefTitle = string.Empty;

	public string DefSubtitle = string.Empty;

	public string DefDescription = string.Empty;

	public string IconGroup = string.Empty;

	public string IconId = string.Empty;

	public int QualifCurrent;

	public int QualifObjective;

	public double StartDate;

	public double ChallengeDurationInDays;

	public FredMobRewardType RewardType = FredMobRewardType.NONE;

	public string RewardItemId = string.Empty;

	public int RewardItemCount;

	public FredMobData.MobRequirements Requirements = new FredMobData.MobRequirements();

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

	/// <summary>
	/// What a run of the mob must live with: a time limit in seconds (0: none), a number of lives
	/// (0: the usual), a weather from the start (NONE: none) at a level, and a timed bomb that
	/// goes off after BombTime seconds.
	/// </summary>
	[Serializable]
	public class MobRequirements
	{
		public int MaxTime;

		public int MaxDeaths;

		public FredMobWeatherType WeatherId = FredMobWeatherType.NONE;

		public int WeatherLevel;

		public FredMobBombType BombType = FredMobBombType.NONE;

		public int BombTime;
	}
}
