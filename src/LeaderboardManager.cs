using System;
using UnityEngine;

/// <summary>
/// Reads a player's score from the game's leaderboard backend. The backend is not part of this
/// build, so every query answers false (no score).
/// </summary>
public class LeaderboardManager
{
	private static LeaderboardManager instance;

	public static LeaderboardManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LeaderboardManager();
			}
			return instance;
		}
	}

	public void GetScoreById(string playerId, string leaderboardId, Action<bool, int> onScore)
	{
		Debug.Log("LeaderboardManager.GetScoreById: no leaderboard backend");
		onScore(false, 0);
	}
}
