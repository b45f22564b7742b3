// Stand-in for the Amazon GameCircle plugin's AGSScore (plain, see README): a leaderboard entry's values.
public class AGSScore
{
	public string playerAlias { get; set; }
	public int rank { get; set; }
	public string scoreString { get; set; }
	public long scoreValue { get; set; }
}
