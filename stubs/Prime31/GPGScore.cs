// Stand-in for the Prime31 Play Game Services plugin's GPGScore (plain, see README): a leaderboard entry's values.
public class GPGScore
{
	public string playerId { get; }
	public string displayName { get; }
	public string formattedScore { get; }
	public float rank { get; }
	public long value { get; set; }
}
