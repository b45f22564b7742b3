using UnityEngine;

/// <summary>
/// The notice that a mob prize is waiting, which the mob server sends once it has validated the
/// prize. There is no mob server here: the check finds nothing and there is nothing to clear.
/// </summary>
public class FredMobPrizeNotification
{
	public static void VerifiyFredMobChallengePrizeNotification()
	{
		Debug.Log("FredMobPrizeNotification: no mob server");
	}

	public static void ClearFredMobChallengePrizeNotification()
	{
	}
}
