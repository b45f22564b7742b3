using UnityEngine;

/// <summary>
/// Picks the leaderboards and achievements backend for the platform (SolnoLioConfig: Game Center,
/// the game's GarvaRo server, or none). Neither backend's client is part of this build, so there
/// is no backend whatever the type: GetBackendLeaderboards answers null.
/// </summary>
public class SolnoLioLeaderboardsAndAchievementsBackEnd
{
	public static void Init()
	{
	}

	public static void Init(SolnoLioLeaderboardsAndAchievementsBackendType type, SolnoLioAchievements achievements, SolnoLioLeaderboards leaderboards, string editorTestPlayerName)
	{
		Debug.Log("SolnoLioLeaderboardsAndAchievementsBackEnd.Init: " + type + ", no backend client in this build");
	}

	public static BackendLeaderboardsBase GetBackendLeaderboards()
	{
		return null;
	}
}
