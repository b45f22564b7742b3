/*
 * Fills a purchase confirmation popup from the item in its parameters and acts on the player's
 * answer. OnEnable reads the item from GUI3DPopup.Params, subscribes to CloseEvent and sets the
 * price, pack count, icon transform and currency skin. On Yes the item is bought if money
 * suffices. Otherwise soft-cash items open the not-enough-soft-cash popup, while hard-cash and
 * market items wait on MissionMonthDayManager's CallBackEvent, which buys a cash pack sized to the
 * shortfall and then the item.
 */
using UnityEngine;


public class BuyPopup : MonoBehaviour
{
	public GUI3DObject CashIcon;
	public GUI3DText Price;
	public GUI3DText PackCount;
	
	public string GoToShopTransition;
	public string NotEnoughSoftCashPopup;
	public string NotEnoughHardCashPopup;
	
	public string SoftCashGroup;
	public string SoftCashSkin;
	public string HardCashGroup;
	public string HardCashSkin;
	
	/// <summary>
	/// Cached on the first OnEnable or OnDisable; item is reset on every enable, so the handlers
	/// read the item of the current opening.
	/// </summary>
	GUI3DPopup popup;
	ItemInfo item;
	ShopPageSlider pageSlider;
	
	void OnEnable()
	{
		item = null;

		if (popup == null)
		{
			popup = GetComponent<GUI3DPopup>();
		}

		if (popup != null)
		{
			// Expected layout: an ItemInfo at index 0 and an optional ShopPageSlider at index 1;
			// anything else leaves the popup unfilled and attaches no close handler.
			object [] objs = popup.Params;
			if (objs != null && objs.Length > 0 && objs[0] is ItemInfo)
			{
				item = (ItemInfo)objs[0];
				if (objs.Length > 1)
				{
					pageSlider = (ShopPageSlider)objs[1];
				}

				popup.CloseEvent += OnCloseBuyPopup;

				// Market items with Market set show the store's local price string unchanged;
				// other items show Shop's integer price formatted by StringUtil.
				if (item is MarketItemInfo && (item as MarketItemInfo).Market && Price != null)
				{
					//set the local price;
					Price.Text = ((MarketItemInfo)item).LocalCurrencyPrice;
				}
				else if (Price != null)
				{
					//set the price if it's not a market item
					Price.Text = StringUtil.FormatNumbers(Shop.Instance.GetItemPrice(item));
				}

				if (PackCount != null)
				{
					if (item.Consumable)
					{
						PackCount.Text = "x" + item.PackCount; 
					}
					else
					{
						PackCount.Text = string.Empty;
					}
				}
				
				if (item.PopupRotation != 0)
				{
					popup.Icon.transform.localRotation = Quaternion.AngleAxis(item.PopupRotation, Vector3.forward);
				}
				else
				{
					popup.Icon.transform.localRotation = Quaternion.identity;
				}
				
				if (item.PopupScale != 0)
				{
					// PopupScale is a percentage applied on every axis, e.g. 150 gives 1.5; zero
					// means a scale of one, so a previous item's scale does not carry over.
					popup.Icon.transform.localScale = new Vector3(item.PopupScale / 100.0f, item.PopupScale / 100.0f, item.PopupScale / 100.0f);
				}
				else
				{
					popup.Icon.transform.localScale = Vector3.one;
				}

				if (CashIcon != null)
				{
					//set the icon for hard or soft
					GUI3DSkinType skinType;

					if (item.HardCash || item is MarketItemInfo)
					{
						skinType = GUI3DGlobalParameters.Instance.GetSkinType(HardCashGroup, HardCashSkin);
					}
					else
					{
						skinType = GUI3DGlobalParameters.Instance.GetSkinType(SoftCashGroup, SoftCashSkin);
					}

					//update the icon/skin
					CashIcon.ObjectSize = Vector2.zero;
					CashIcon.RefreshMaterial(skinType);
				}
			}
		}
	}

	void OnDisable()
	{
		if (popup == null)
		{
			popup = GetComponent<GUI3DPopup>();
		}

		if (popup != null)
		{
			popup.CloseEvent -= OnCloseBuyPopup;
		}
	}

	void OnCloseBuyPopup(GUI3DPopupManager.PopupResult result)
	{
		// Any result other than Yes closes the popup with no action.
		if (result == GUI3DPopupManager.PopupResult.Yes)
		{
			// Check money eanough
			if (Shop.Instance.CheckMoney(item.Id))
			{
				// try purchasing the item
				int fucker;
				// Hard-cash prices are multiplied by 500 before being logged and passed to
				// MM.onEvent with the item id; soft-cash prices pass unchanged.
				if (item.HardCash)
				{
					fucker = Shop.Instance.GetItemPrice(item) * 500;
				}
				else
				{
					fucker = Shop.Instance.GetItemPrice(item);
				}
				Debug.Log("购买成功4444444444444444物品id:" + item.Id + "         物品价格：" + fucker);
				MM.onEvent("3", ""+item.Id, ""+fucker, string.Empty, string.Empty);
				
				
				
				Shop.Instance.Purchase(item.Id);
			}
			else if (item.HardCash || item is MarketItemInfo)
			{
				MM.showToast("宝石不足请购买!");
				MissionMonthDayManager.Instance.realTime = Time.realtimeSinceStartup;
				MissionMonthDayManager.Instance.isDelay = true;
				// The purchase is deferred: realTime and isDelay are set, and
				// OnCloseNotEnoughMoney joins CallBackEvent, where it removes itself when it
				// fires.
				MissionMonthDayManager.Instance.CallBackEvent += OnCloseNotEnoughMoney;
			}
			else
			{
				// show popup with not enough soft cash
				int price = Shop.Instance.GetItemPrice(item) - GameDataBase<GameData>.Instance.PlayerSoftCash;
				// The shortfall is the first parameter, e.g. a price of 300 with 120 soft cash
				// passes 180, followed by the item.
				GUI3DPopupManager.Instance.ShowPopup(NotEnoughSoftCashPopup, new object [] {price, item});
			}
		}
	}

	void buyResult(string result)
	{
		// Only a first '|'-separated field of "0" proceeds, running the same money check and
		// fallbacks as OnCloseBuyPopup without the price report.
		string[] breakArray = result.Split('|');
		
		print("result= " + result);
		if (breakArray[0].Equals("0"))
		{
			// Check money eanough
			if (Shop.Instance.CheckMoney(item.Id))
			{
				// try purchasing the item
				Shop.Instance.Purchase(item.Id);
			}
			else if (item.HardCash || item is MarketItemInfo)
			{
                MM.showToast("宝石不足请购买!");
				// transition to shop
				MissionMonthDayManager.Instance.realTime = Time.realtimeSinceStartup;
				MissionMonthDayManager.Instance.isDelay = true;
				MissionMonthDayManager.Instance.CallBackEvent += OnCloseNotEnoughMoney;
			}
			else
			{
				// show popup with not enough soft cash
				int price = Shop.Instance.GetItemPrice(item) - GameDataBase<GameData>.Instance.PlayerSoftCash;
				GUI3DPopupManager.Instance.ShowPopup(NotEnoughSoftCashPopup, new object [] {price, item});
			}
		}
		
	}

	void DelayBuy()
	{
		OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult.Yes);
	}
	// Not enough money responder
	void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result) {
		// Unsubscribing first makes each subscription fire once; removing an absent handler does
		// nothing, so direct calls from DelayBuy also run.
		MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
		
		if (result == GUI3DPopupManager.PopupResult.Yes)
		{
			bool isbought = false;
			// The hard-cash shortfall picks a pack from the "cash" items: 1 to 20 uses GemItem[0],
			// up to 50 uses [1], up to 130 uses [2], above 130 uses [3]. An item priced 80 with 45
			// hard cash leaves 35, so GemItem[1] is bought.
			int price = Shop.Instance.GetItemPrice(item) - GameDataBase<GameData>.Instance.PlayerHardCash;

			ItemInfo[] GemItem = Shop.Instance.GetItemsByType("cash");
			// approve go to shop for new cash
			if (price > 0 && price <=20)
			{
				Debug.Log("推荐商城 给" + GemItem[0].Id);
				MM.onEvent("2", "pushshop" + 20, string.Empty, string.Empty, string.Empty);
				if (Shop.Instance.Purchase(GemItem[0].Id))
				{
					isbought = true;
				}
			}
				
			else if(price <=50)
			{
				Debug.Log("推荐商城 给" + GemItem[1].Id);
				MM.onEvent("2", "pushshop" + 50, string.Empty, string.Empty, string.Empty);
				if (Shop.Instance.Purchase(GemItem[1].Id))
				{
					isbought = true;
				}
					
			}
			else if(price <=130)
			{
				Debug.Log("推荐商城 给" + GemItem[2].Id);
				MM.onEvent("2", "pushshop" + 130, string.Empty, string.Empty, string.Empty);
				if (Shop.Instance.Purchase(GemItem[2].Id))
				{
					isbought = true;
				}
				
			}
			else
			{
				Debug.Log("推荐商城 给" + GemItem[3].Id);
				MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);
				if (Shop.Instance.Purchase(GemItem[3].Id))
				{
					isbought = true;
				}
			}

			// The item is bought only if the cash pack purchase returned true, because && skips
			// the second call otherwise.
			if (isbought && Shop.Instance.Purchase(item.Id))
			{
				if (item.Equippable && item.Purchased)
				{
					Shop.Instance.Equip(item);
					
					int fucker;
					if (item.HardCash)
					{
						fucker = Shop.Instance.GetItemPrice(item) * 500;
					}
					else
					{
						fucker = Shop.Instance.GetItemPrice(item);
					}
					Debug.Log("购买成功3333333333物品id:" + item.Id + "         物品价格：" + fucker);
					MM.onEvent("3", ""+item.Id, ""+fucker, string.Empty, string.Empty);
				}
				else if (item.Selectable && item.Purchased)
				{
					Shop.Instance.Select(item);
				}
			}
		}
	}
}
