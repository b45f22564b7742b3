using UnityEngine;

/// <summary>
/// Popup showing a mission's tag description; on OK in game, a shop mission opens the matching shop
/// tab.
/// </summary>
public class MissionTagPopup : MonoBehaviour
{
	private GUI3DPopup popup;
	private Mission mission;
	private ShopGUI.ShopTab shopTab;
	private int shopItemId;
	/* Enable
	 * Get the GUI3DPopup component of the game object. Make sure is not null and
	 * is has more than 1 parameter. Also make sure the mission is not null.
	 * Set the popup title from the mission name and the text from its tag description.
	 * Subscribe to the popup close event.
	 */
    void OnEnable()
    {
		if (popup == null) {
			popup = GetComponent<GUI3DPopup>();
		}
	 	if (popup != null && popup.Params != null && popup.Params.Length >= 1) {
			mission = popup.Params[0] as Mission;
			
			if (mission != null) {
				if (popup.Title != null)
					popup.Title.Text = mission.ReplaceWildcardsInName(mission.GetName());
				if (popup.TextField != null && mission.HasTag())
					popup.TextField.Text = mission.GetTagDescription();
			}
			// Subscribed even when mission is null, so OnDisable always has a matching removal.
			popup.CloseEvent += OnClose;
		}
    }
    
    void OnDisable()
    {
		if (popup == null) {
			popup = GetComponent<GUI3DPopup>();
		}
    	// Throws if no GUI3DPopup is on the object, since popup stays null.
    	popup.CloseEvent -= OnClose;
	}
	
	private void OnClose(GUI3DPopupManager.PopupResult result) {
		// After pressing OK in game on a shop mission popup,
		// shows the matching shop tab
		if (result == GUI3DPopupManager.PopupResult.Ok && mission is MissionShop && SceneUtils.IsCurrentSceneInGame()) {
			MissionShop missionShop = mission as MissionShop;
			// Reset on every close so a tab and item from an earlier mission do not carry over.
			shopTab = ShopGUI.ShopTab.None;
			shopItemId = -1;
			switch(missionShop.missionType) {
			case MissionShopType.Buy: 
				// Item 109 is matched as a string and also passed to the shop as the item to show.
				if (missionShop.shopItemId == 109.ToString()) {
					shopTab = ShopGUI.ShopTab.Upgrades;
					shopItemId = 109;
				} else if (missionShop.shopItemType == "Upgrade") {
					shopTab = ShopGUI.ShopTab.Upgrades;
				} else {
					shopTab = ShopGUI.ShopTab.Characters;
				}
				break;
			case MissionShopType.SpendCash:
				shopTab = ShopGUI.ShopTab.Characters;
				break;
			case MissionShopType.MaxOutUpgrade:
				shopTab = ShopGUI.ShopTab.Upgrades;
				break;
			}
			
			// Other mission types leave the tab at None and no transition happens.
			if (shopTab != ShopGUI.ShopTab.None) {
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoShop", OnShopTransitionEndSwitchToShopTab, false);
			}
		}
	}
	
	private void OnShopTransitionEndSwitchToShopTab(bool res) {
		// Uses the shop only if the transition succeeded and the shop instance exists.
		if (res && (bool)MonoBehaviorSingletonGUI3D<ShopGUI>.Instance) {
				MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(shopTab, shopItemId);
		}
	}
}
