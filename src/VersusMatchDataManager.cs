using System;
using UnityEngine;

/// <summary>
/// Sends versus matches to the match server: a new challenge, the receiver's reply, and the
/// removal of finished matches the sender has seen. There is no match server in this build, so
/// every request ends in its error answer; the removal still takes the matches out of the cached
/// list.
/// </summary>
public class VersusMatchDataManager : MonoBehaviorSingleton<VersusMatchDataManager>
{
	public delegate void VersusSendMatchReplyResponse(bool res);

	/// <summary>
	/// Answers (false, no match id): the challenge was not sent.
	/// </summary>
	public static void SendMatchToServer(VersusMatchData matchData, Action<bool, string> onResponse)
	{
		Debug.Log("VersusMatchDataManager: no match server, the match is not sent");
		if (onResponse != null)
		{
			onResponse(false, null);
		}
	}

	/// <summary>
	/// Answers false: the reply was not sent.
	/// </summary>
	public static void SendMatchReplyToServer(VersusMatchData matchData, VersusSendMatchReplyResponse onResponse)
	{
		Debug.Log("VersusMatchDataManager: no match server, the reply is not sent");
		if (onResponse != null)
		{
			onResponse(false);
		}
	}

	public static void RemoveFinishedMatches(VersusMatchData[] matches, Action<bool> onResponse)
	{
		VersusMatchListData list = VersusMatchListDataCache.GetMatchesList();
		foreach (VersusMatchData match in matches)
		{
			list.SentMatches.Remove(match);
			list.ReceivedMatches.Remove(match);
		}
		if (onResponse != null)
		{
			onResponse(false);
		}
	}
}
