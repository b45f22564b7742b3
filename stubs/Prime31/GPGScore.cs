// Stand-in for the Prime31 Play Game Services plugin's GPGScore (plain, see README): a leaderboard entry's values.
public class GPGScore
{
	public string playerId { get; set; }
	public string displayName { get; set; }
	public string formattedScore { get; set; }
	public float rank { get; set; }
	public long value { get; set; }
}
