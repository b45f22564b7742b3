using UnityEngine;

/// <summary>
/// Asks the match server for the player's match list once the cached one is out of date. There is
/// no match server in this build: the answer is an empty list.
/// </summary>
public class VersusMatchListUpdater
{
	public static void TryToUpdateList()
	{
		if (VersusMatchListDataCache.IsValid())
		{
			return;
		}
		Debug.Log("VersusMatchListUpdater: no match server, the match list is empty");
		VersusMatchListDataCache.SetMatchesList(new VersusMatchListData());
	}
}
