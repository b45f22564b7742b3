/// <summary>
/// Tells whether the player has received versus matches still to race, from the cached match list
/// (filled by the match server).
/// </summary>
public class VersusPendingMatchAvailableEvaluator
{
	public static bool Evaluate()
	{
		VersusMatchListData list = VersusMatchListDataCache.GetMatchesList();
		return list.GetReceivedAndNotFinishedMatchesWithDescription().Length > 0;
	}
}
