// Stand-in for the Prime31 Play Game Services plugin's PlayGameServices (plain, see README): never signed in; requests answer at once through GPGManager's events.
using System.Collections.Generic;

public class PlayGameServices
{
	private const string NotSignedIn = "not signed in";

	public static void enableDebugLog(bool enable)
	{
	}

	public static void init(string appId, bool flag1, bool flag2, bool flag3)
	{
	}

	public static void authenticate()
	{
		GPGManager.OnAuthenticationFailed(NotSignedIn);
	}

	public static bool isSignedIn()
	{
		return false;
	}

	public static void signOut()
	{
		GPGManager.OnUserSignedOut();
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return null;
	}

	public static List<GPGAchievementMetadata> getAllAchievementMetadata()
	{
		return new List<GPGAchievementMetadata>();
	}

	public static void unlockAchievement(string achievementId, bool flag)
	{
		GPGManager.OnUnlockAchievementFailed(achievementId, NotSignedIn);
	}

	public static void submitScore(string leaderboardId, long score)
	{
		GPGManager.OnSubmitScoreFailed(leaderboardId, NotSignedIn);
	}

	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool flag1, bool flag2)
	{
		GPGManager.OnLoadScoresSucceeded(new List<GPGScore>());
	}

	public static void showAchievements()
	{
	}

	public static void showLeaderboards()
	{
	}

	public static void setStateData(string data, int key)
	{
	}

	public static void loadCloudDataForKey(int key, bool flag)
	{
		GPGManager.OnLoadCloudDataForKeyFailed(NotSignedIn);
	}

	public static void deleteCloudDataForKey(int key, bool flag)
	{
		GPGManager.OnDeleteCloudDataForKeyFailed(NotSignedIn);
	}
}
