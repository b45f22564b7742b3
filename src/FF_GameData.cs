/// <summary>
/// The game's saved game: GameData with this game's encryption key.
/// </summary>
public class FF_GameData : GameData
{
	private const string encryptionKey = "REPLACE_WITH_GAME_DATA_KEY";

	public FF_GameData() : base(encryptionKey)
	{
	}
}
