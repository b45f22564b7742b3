/// <summary>
/// Leaderboard windows: DAY 0, WEEK 1, ALL_TIME 2.
/// </summary>
public enum LeaderboardTime {
	DAY,
	WEEK,
	ALL_TIME
}
