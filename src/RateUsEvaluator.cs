using System;

/// <summary>
/// Due while the player may still be asked to rate the game, once enough plays and sessions have
/// passed and the game has been installed for enough days.
/// </summary>
public class RateUsEvaluator : IncentiveEvaluator
{
	private int minPlays;
	private int minSessions;
	private int minDays;

	public RateUsEvaluator(int minPlays, int minSessions, int minDays)
	{
		this.minPlays = minPlays;
		this.minSessions = minSessions;
		this.minDays = minDays;
	}

	public override bool Evaluate()
	{
		ConfigParams config = ConfigParams.Instance;
		return config.AskForRate && config.PlaysCount >= minPlays && config.sessionsCount >= minSessions &&
			(DateTime.Now - config.installDateTime).TotalDays >= minDays;
	}
}
