/*
 * On enable, fills Reward with the formatted integer passed as the popup's first parameter, and
 * listens for the popup closing.
 */
using UnityEngine;

public class OfferWallReward : MonoBehaviour
{
	public GUI3DText Reward;

	private GUI3DPopup popup;

	private void OnEnable()
	{
		if(popup == null)
		{
			popup = GetComponent<GUI3DPopup>();
		}

		if (popup != null)
		{
			object[] parameters = popup.Params;

			if (parameters != null)
			{
				// A first parameter that is not an int leaves the Reward text as it was.
				if (parameters .Length > 0 && parameters[0] is int)
				{
					if (Reward != null)
					{
						Reward.Text = StringUtil.FormatNumbers((int)parameters[0]);
					}
				}
			}

			popup.CloseEvent += OnCloseOfferWallPopup;
		}
	}

	private void OnDisable()
	{
		if(popup != null)
		{
			popup.CloseEvent -= OnCloseOfferWallPopup;
		}
	}

	private void OnCloseOfferWallPopup(GUI3DPopupManager.PopupResult res)
	{
		// The handler unsubscribes itself, so a single close is handled once even before OnDisable
		// runs.
		popup.CloseEvent -= OnCloseOfferWallPopup;

		if (res == GUI3DPopupManager.PopupResult.ClosedByOk)
		{
		}
	}
}
