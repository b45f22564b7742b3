/// <summary>
/// The events the game logs to its statistics service.
/// </summary>
public enum StatVar
{
	MORE_GAMES
}
