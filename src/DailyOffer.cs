using UnityEngine;

/// <summary>
/// Asks the backend for today's offer. The backend is not part of this build, so the answer is
/// always false with no offer.
/// </summary>
public class DailyOffer
{
	private static DailyOffer instance;

	public static DailyOffer Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new DailyOffer();
			}
			return instance;
		}
	}

	public void GetOffer(DailyOfferBackEndRes callback)
	{
		Debug.Log("DailyOffer.GetOffer: no offer backend");
		callback(false, null);
	}
}
