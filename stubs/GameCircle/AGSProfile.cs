// Stand-in for the Amazon GameCircle plugin's AGSProfile (plain, see README): a player's values.
public class AGSProfile
{
	public string alias { get; set; }
	public string playerId { get; set; }
}
