using UnityEngine;

/// <summary>
/// The leaderboards component beside SolnoLioConfig: reports the player's scores to the
/// leaderboard backend chosen by SolnoLioLeaderboardsAndAchievementsBackEnd, when there is one.
/// </summary>
public class SolnoLioLeaderboards : MonoBehaviorSingleton<SolnoLioLeaderboards>
{
	public void ReportScore(string categoryId, int score, int level)
	{
		BackendLeaderboardsBase leaderboards = SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendLeaderboards();
		if (leaderboards != null)
		{
			leaderboards.ReportScore(categoryId, score, level, OnReportScore);
		}
		else
		{
			Debug.Log("SolnoLioLeaderboards.ReportScore: no leaderboard backend");
		}
	}

	private void OnReportScore(bool finishOk, string error)
	{
		Debug.Log("SolnoLioLeaderboards.ReportScore: " + (finishOk ? "sent" : error));
	}
}
