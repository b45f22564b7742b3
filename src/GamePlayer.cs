/// <summary>
/// The signed-in player as the leaderboards and versus matches know him: set by whichever social
/// sign-in succeeds (Play Games, GameCircle, Google+). Empty (null) until one does.
/// </summary>
public class GamePlayer
{
	public static string PlayerId { get; set; }
	public static string FacebookPlayerId { get; set; }
	public static string PlayerName { get; set; }
	public static string PlayerPicture { get; set; }
}
