/*
 * Opens the daily-offer popup when the attached button is released. An unexpired sale, or an
 * offline device, shows the cached sale at once. Otherwise a fresh offer is requested from
 * DailyOffer while a Processing popup stays up until OnGetOffer runs. On success the offer is
 * stored in SalesManager, then ShowDailyOffer builds the popup from the sale's shop item. A Yes on
 * that popup equips or selects the item once it is purchased, then plays PanelTransition's outro.
 */
using UnityEngine;

public class DailyOfferButton : MonoBehaviour
{
	public GUI3DTransition PanelTransition; 
	private GUI3DButton button;
	
	void OnEnable ()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		
		button.ReleaseEvent += OnRelease;
	}
	
	void OnDisable ()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		
		button.ReleaseEvent -= OnRelease;
	}
	
	void OnRelease (GUI3DOnReleaseEvent evt)
	{
		// Offline, an expired sale is still shown, since no fresh offer can be fetched.
		if (!MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale.HasExpired() || 
			Application.internetReachability == NetworkReachability.NotReachable) 
		{
			ShowDailyOffer();
		}
		else
		{
			DailyOffer.Instance.GetOffer(OnGetOffer);
			GUI3DPopupManager.Instance.ShowPopup("Processing");
		}	
	}
	
	void OnGetOffer(bool res, DailyOfferInfo doi)
	{
		//Close the intermediate executing popup
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		if (res)
		{
			MonoBehaviorSingletonCreate<SalesManager>.Instance.SetDailyOffer(doi);
			ShowDailyOffer();
		}
		else
		{
			//If this call fails, it means the player has one time purchases available... so 
			//make the shop refresh just to make sure it gets to show available items
			MonoBehaviorSingletonCreate<Shop>.Instance.RefreshItems();
			GUI3DPopupManager.Instance.ShowPopup(
				"Error", 
				GUI3DLocalization.Instance.GetText("DailyOffer", "NoOfferError", "!BAD_TEXT!")
			);
		}
	}
	
	private void ShowDailyOffer()
	{
		ItemInfo item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(
			MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale.itemId);
		
		GUI3DSkinType hdTexture = GUI3DGlobalParameters.Instance.GetSkinType(item.HdPictureGroup, item.HdPictureName);
		GUI3DSkinType texture = GUI3DGlobalParameters.Instance.GetSkinType(item.PictureGroup, item.PictureName);
		// The HD material is loaded before the popup that displays hdTexture is opened.
		GUI3DGlobalParameters.Instance.LoadHDMaterial(hdTexture, texture, true);
		
		GUI3DPopupManager.Instance.ShowPopup(
			"DailyOffer", 
			hdTexture, 
			OnCloseBuyPopup, 
			new object[]{item}
		);
	}
	
	private void OnCloseBuyPopup(GUI3DPopupManager.PopupResult result)
	{
		if (result ==  GUI3DPopupManager.PopupResult.Yes)
		{
			// Yes is acted on only in the main menu or when no mob is active. Nothing happens
			// unless the purchase has already marked the item Purchased.
			if (Loader.GetLevel() == Loader.GetMainMenuLevelName() || !MonoBehaviorSingleton<MobMissionManager>.Instance.IsMobActive)
			{
				ItemInfo item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(
					MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale.itemId);
				
				if (item.Purchased)
				{ 
					if (item.Equippable)
					{
						MonoBehaviorSingletonCreate<Shop>.Instance.Equip(item);
					}
					else if (item.Selectable)
					{
						MonoBehaviorSingletonCreate<Shop>.Instance.Select(item);
					}
					
					if (PanelTransition != null)
					{
						PanelTransition.StartOutroTransition();
					}
				}
			}
			
		}
	}
}
