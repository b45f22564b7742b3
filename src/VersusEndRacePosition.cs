/// <summary>
/// One place of a versus race's ranking: the player or a ghost (with its description), its finish
/// time in seconds (0: the end line was not reached) and whether it is still in the race.
/// </summary>
public class VersusEndRacePosition
{
	public bool isPlayer;

	public GhostAvatarDescription ghost;

	public float time;

	public bool alive;
}
