/// <summary>
/// One row of a leaderboard as the backend returns it: the player, his level, his rank and his
/// score.
/// </summary>
public class GameLeaderboard
{
	public string playerId;
	public int playerLevel;
	public int rank;
	public int score;
}
