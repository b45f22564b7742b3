/*
 * When the popup is enabled, reads the ItemInfo passed as its first parameter and sets the icon's
 * rotation and scale from that item.
 */
using UnityEngine;

public class PurchasedItemPopup : MonoBehaviour
{
	private GUI3DPopup popup;
	private ItemInfo item;

	void OnEnable()
	{
		// Cleared on every enable so a popup opened without an item leaves the icon's transform
		// unchanged.
		item = null;

		if (popup == null)
		{
			popup = GetComponent<GUI3DPopup>();
		}
		
		if (popup != null)
		{
			object[] parms = popup.Params;
			if (parms != null && parms.Length > 0 && parms[0] is ItemInfo)
			{
				item = (ItemInfo)parms[0];
			}

			if (item != null)
			{
				if (item.PopupRotation != 0){
					popup.Icon.transform.localRotation = Quaternion.AngleAxis(item.PopupRotation, Vector3.forward);
				} else {
					popup.Icon.transform.localRotation = Quaternion.identity;
				}

				// PopupScale is a percentage: 150 gives a uniform scale of 1.5, and 0 means scale
				// 1.
				if (item.PopupScale != 0){
					popup.Icon.transform.localScale = new Vector3(item.PopupScale/100f, item.PopupScale/100f, item.PopupScale/100f);
				} else {
					popup.Icon.transform.localScale = Vector3.one;
				}
			}
		}
	}
}
