// Stand-in for the Prime31 Play Game Services plugin's GPGManager (plain, see README): the event hub; nobody is ever signed in.
using System;
using System.Collections.Generic;

public class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action userSignedOutEvent;
	public static event Action<int, string> loadCloudDataForKeySucceededEvent;
	public static event Action<string> loadCloudDataForKeyFailedEvent;
	public static event Action<string> deleteCloudDataForKeySucceededEvent;
	public static event Action<string> deleteCloudDataForKeyFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;

	// Raised by PlayGameServices, as the plugin's native side would.
	internal static void OnAuthenticationFailed(string error)
	{
		if (authenticationFailedEvent != null)
			authenticationFailedEvent(error);
	}

	internal static void OnUserSignedOut()
	{
		if (userSignedOutEvent != null)
			userSignedOutEvent();
	}

	internal static void OnLoadCloudDataForKeyFailed(string error)
	{
		if (loadCloudDataForKeyFailedEvent != null)
			loadCloudDataForKeyFailedEvent(error);
	}

	internal static void OnDeleteCloudDataForKeyFailed(string error)
	{
		if (deleteCloudDataForKeyFailedEvent != null)
			deleteCloudDataForKeyFailedEvent(error);
	}

	internal static void OnLoadScoresSucceeded(List<GPGScore> scores)
	{
		if (loadScoresSucceededEvent != null)
			loadScoresSucceededEvent(scores);
	}

	internal static void OnSubmitScoreFailed(string leaderboardId, string error)
	{
		if (submitScoreFailedEvent != null)
			submitScoreFailedEvent(leaderboardId, error);
	}

	internal static void OnUnlockAchievementFailed(string achievementId, string error)
	{
		if (unlockAchievementFailedEvent != null)
			unlockAchievementFailedEvent(achievementId, error);
	}
}
