using UnityEngine;

/// <summary>
/// The client of the mob server (challenge status, ...). The mob server is not part of this
/// build: no query is ever waiting, and every query answers false with no data, so the callers
/// keep what they have.
/// </summary>
public class FredMobManager : MonoBehaviorSingleton<FredMobManager>
{
	public static bool IsWaiting()
	{
		return false;
	}

	public static void GetChallengeStatus(int challengeId, FredMobGetChallengeStatusRes callback)
	{
		Debug.Log("FredMobManager.GetChallengeStatus: no mob server");
		callback(false, null);
	}
}
