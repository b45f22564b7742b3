/// <summary>
/// Holds the player's saved game. The first read makes an empty one; Startup loads it from
/// PlayerPrefs, and signing in or resetting the progress replaces it.
/// </summary>
public class PlayerAccount
{
	private static FF_GameData gameData;

	public static FF_GameData GameData
	{
		get
		{
			if (gameData == null)
			{
				gameData = new FF_GameData();
			}
			return gameData;
		}
		set
		{
			gameData = value;
		}
	}
}
