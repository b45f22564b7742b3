// Stand-in for the Prime31 Play Game Services plugin's GPGPlayerInfo (plain, see README): the signed-in player's values.
public class GPGPlayerInfo
{
	public string playerId { get; }
	public string name { get; }
}
