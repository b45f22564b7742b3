// Stand-in for the Amazon GameCircle plugin's AGSScore (plain, see README): a leaderboard entry's values.
public class AGSScore
{
	public string playerAlias { get; }
	public int rank { get; }
	public string scoreString { get; }
	public long scoreValue { get; set; }
}
