// Stand-in for the Amazon GameCircle plugin's AGSProfile (plain, see README): a player's values.
public class AGSProfile
{
	public string alias { get; }
	public string playerId { get; }
}
