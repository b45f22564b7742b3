/*
 * Decides on enable whether the daily-offer panel appears. With an unexpired sale and an available
 * shop, the transition plays its intro if the sale item is unpurchased, or is disabled and reset
 * if it was bought. Without a valid sale the transition is left untouched.
 */
using UnityEngine;

public class DailyOfferPanelEnabler : MonoBehaviour
{
	private GUI3DTransition transition;
	
	void OnEnable()
	{
		//Get the attached transition component
		if (transition == null)
		{
			transition = GetComponent<GUI3DTransition>();
		}
		
		//Check if the daily offer button should be visible
		if (MonoBehaviorSingletonCreate<SalesManager>.Instance!=null && 
			MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale!=null && 
			!MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale.HasExpired() && 
			MonoBehaviorSingletonCreate<Shop>.IsAvailable())
		{
			ItemInfo item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(
				MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale.itemId);
			
			if (!item.Purchased)
			{ 
				transition.Enabled = true;
				transition.StartIntroTransition();
			}
			else
			{
				transition.Enabled = false;
				transition.Reset();
			}
		}
	}
}
