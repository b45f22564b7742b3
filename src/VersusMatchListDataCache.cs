using System;

/// <summary>
/// The last match list the server gave, kept for CacheValidTimeInMinutes. The race updates its own
/// received match here (retries, best time) so the lists show it before the server is asked again.
/// </summary>
public class VersusMatchListDataCache
{
	private static int cacheValidTimeInMinutes = 5;

	private static VersusMatchListData matchesList;

	private static DateTime cacheTime = DateTime.MinValue;

	public static int CacheValidTimeInMinutes
	{
		get
		{
			return cacheValidTimeInMinutes;
		}
		set
		{
			cacheValidTimeInMinutes = value;
		}
	}

	/// <summary>
	/// True while the stored list is younger than CacheValidTimeInMinutes.
	/// </summary>
	public static bool IsValid()
	{
		return matchesList != null && (DateTime.Now - cacheTime).TotalMinutes < cacheValidTimeInMinutes;
	}

	/// <summary>
	/// The stored list; an empty one before the server has answered.
	/// </summary>
	public static VersusMatchListData GetMatchesList()
	{
		if (matchesList == null)
		{
			matchesList = new VersusMatchListData();
		}
		return matchesList;
	}

	public static void SetMatchesList(VersusMatchListData list)
	{
		matchesList = list;
		cacheTime = DateTime.Now;
	}

	public static void UpdateReceivedMatchReceiverEndTime(string matchId, int receiverEndTimeMs)
	{
		VersusMatchData match = GetReceivedMatch(matchId);
		if (match != null)
		{
			match.ReceiverEndTimeMs = receiverEndTimeMs;
		}
	}

	public static void UpdateReceivedMatchReceiverRetries(string matchId, int receiverRetries)
	{
		VersusMatchData match = GetReceivedMatch(matchId);
		if (match != null)
		{
			match.ReceiverRetries = receiverRetries;
		}
	}

	private static VersusMatchData GetReceivedMatch(string matchId)
	{
		return GetMatchesList().ReceivedMatches.Find(x => x.MatchId == matchId);
	}
}
