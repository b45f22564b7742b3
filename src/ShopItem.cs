/*
 * Drives one slot of a paged shop list. Refresh reads the bound item's state and shows or hides
 * the slot's child widgets to match; that state covers purchased, enabled, coming soon, equipped
 * or selected, sale, upgrades and consumable count. OnRelease and Confirm turn a tap into a
 * purchase, an equip or select, a popup, or a social-post flow. Purchases go through the Shop
 * singleton with OnPurchase or OnPurchase2 as the completion callback, and popup choices come back
 * through OnCloseCallback handlers. The private item field is filled by BuyPacket and read later
 * by ShowPacketName and BuyConfirm, so BuyPacket must run first. SetIcon rebuilds the icon,
 * background and skill icons, and Update animates the slot while blinking is set.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Members used here but not declared in this class, such as Item, Name, Depict, Button, Icon,
/// Iconbg, iconPosition and PageSlider, are inherited from ShopPageSliderItem.
/// </summary>
public class ShopItem : ShopPageSliderItem
{
	public GUI3DObject CoinIcon;
	public GUI3DObject HardCashIcon;
    public GUI3DObject PriceBackground;
    public GUI3DObject HardCashPriceBackground;
    public GUI3DObject UseBackground;
    public GUI3DObject UnequipBackground;
    public GUI3DObject SelectBackground;
    public GUI3DObject EquippedBackground;
    public GUI3DObject SelectedBackground;
    public GUI3DObject Background;
	/// <summary>
	/// When the item has a skill picture group, SetSkillIcon indexes entries 0 to 4 directly, so
	/// this array needs at least five entries in that case.
	/// </summary>
	public GUI3DObject[] skillIcon ;
    public GUI3DObject ComingSoon;
    public GUI3DFrame EquippedFrame;
    public GUI3DFrame SelectedFrame;
    public GUI3DFrame PurchasedBackground;
    public GUI3DText Price;
    public GUI3DText HardCashPrice;
    public GUI3DText Purchased;
    public GUI3DText MaxedOut;
    public GUI3DText ConsumableCount;
    /// <summary>
    /// Transition name passed to GUI3DManager.ExecuteTransition after an equip or select, but only
    /// when ExecuteBackTransitionOnSelect is set.
    /// </summary>
    public string BackTransition = "Back";
    public GUI3DFrame Stamp;
    public GUI3DObject PurchasedIcon;
    /// <summary>
    /// Indexed by upgrade level in Refresh, from 0 up to Item.Upgradeable - 1, so its length must
    /// cover the item's Upgradeable count.
    /// </summary>
    public GUI3DObject[] Upgrades;
    public GUI3DObject UpgradeContainer;
    public GUI3DText UpgradeCounter;
    /// <summary>
    /// GUI name that OnCloseNotEnoughMoney reuses if already active, or activates, before switching
    /// to MoneyTab.
    /// </summary>
    public string ShopGUI;
    public string MoneyTab;
    public string ItemInfoPopup;
    /// <summary>
    /// Base popup name: gift items append their Id, and market gifts append Id plus "_0", so
    /// matching popups must exist under those composed names.
    /// </summary>
    public string BuyPopup;
    public string NotEnoughMoneyPopup;
    public string Processing;
    /// <summary>
    /// Popup name used for every error message shown by the purchase and Facebook handlers.
    /// </summary>
    public string Error;
    /// <summary>
    /// Confirmation popup shown for Twitter, Facebook and OpenURL tagged items before their action
    /// runs.
    /// </summary>
    public string ConfirmURL;
    public bool ExecuteBackTransitionOnSelect;
    /// <summary>
    /// When true, OnCloseBuyPopup equips or selects an item right after a confirmed buy, if the
    /// item is then purchased.
    /// </summary>
    public bool EquipOnBuy = true;
    /// <summary>
    /// Item picked by BuyPacket for the pack that was tapped; ShowPacketName and BuyConfirm buy
    /// this one, not this.Item.
    /// </summary>
    private ItemInfo item;
    public GUI3DObject DiscountIcon;
    public GUI3DText PercentText;
    public GUI3DText OffText;
    // 商店免费文字提示
    public GUI3DText FreeText;
    /// <summary>
    /// Copy of Name created by Refresh for a locked avatar item to show a category caption;
    /// destroyed again once the item becomes available.
    /// </summary>
    private GUI3DText clone;
    /// <summary>
    /// Read every frame by Update; set and cleared only through EnableBlink and DisableBlink.
    /// </summary>
    private bool blinking;
	/// <summary>
	/// Checks run in a fixed order: the pack ids first, then SDK-sold items, and only then the
	/// direct money purchase.
	/// </summary>
	protected override void OnRelease(GUI3DOnReleaseEvent evt)
	{
        // These four item ids skip the normal flow entirely; BuyPacket shows their own popup and
        // picks which item to buy.
        if (this.Item.Id == 9105 || this.Item.Id == 9106 || this.Item.Id == 9107 || this.Item.Id == 9108)
        {
            BuyPacket();
            return ;
        }
        if (this.Item.SDKBuy)
        {
            // A gift-pack character is sold only through its pack: its BuyButton opens the pack's popup.
            this.GetComponentInChildren<BuyButton>().GetComponent<GUI3DButton>().OnRelease();
            return;
        }
        string ms;
        // On this carrier and card type the shown amount is capped. A Description of "30" becomes
        // "20", while "6" stays "6". Description must parse as an integer here, because int.Parse
        // throws otherwise.
        if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
        {
            int f = int.Parse(this.Item.Description);
            if (f > 20)
            {
                f = 20;
            }
            ms = "" + f;
        }
        else
        {
            ms = this.Item.Description;
        }
        // When GetEnoughMoneyType is false, the player first confirms the amount in a popup and
        // BuyConfirm2 buys on close. Otherwise the purchase starts at once. Both paths end in
        // OnPurchase2, which redraws the slot.
        if (!MM.GetEnoughMoneyType())
        {
            GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确认花费" + ms + "元购买" + this.Item.Name + "吗?", new GUI3DPopupManager.OnCloseCallback(this.BuyConfirm2));
        }
        else
        {
            MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(this.Item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase2));
        }
	}

    /// <summary>
    /// Chooses the popup name and the item to buy for the pack that was tapped. sz is a float drawn
    /// from 0 to 10 and is used as a coin flip when both candidate items are still unbought.
    /// </summary>
    private void BuyPacket()
    {
        String ms = string.Empty;
        float sz = UnityEngine.Random.Range(0f, 10f);
        switch (this.Item.Id)
        {
            // Two fixed mappings: 9105 buys item 9119, and 9106 buys itself.
            case 9105:
               ms = "Gift_daoju1";
               item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9119);
                break;
            case 9106:
               ms = "Gift_Wuxiantili";
               item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9106);
                break;
            // The choice depends on which of items 20 and 19 are owned. With neither owned, sz
            // decides: for example, sz = 7.3 gives Gift_Chaozhi1 and item 9109. With only 19 owned
            // the result is 9109, and with only 20 owned it is 9110. With both owned no branch
            // runs, so ms stays empty and item keeps its previous value.
            case 9107:
                 bool bh = MonoBehaviorSingletonCreate<Shop>.Instance.HasPurchasedItem(20);
                 bool zc = MonoBehaviorSingletonCreate<Shop>.Instance.HasPurchasedItem(19);
                 if (!bh && !zc)
                 {
                     if (sz > 5)
                     {
                          Debug.Log("xueren");
                         ms = "Gift_Chaozhi1";
                         item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9109);
                         Debug.Log("??????");
                     }
                     else
                     {
                          Debug.Log("chiyan");
                         ms = "Gift_Chaozhi2";
                         item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9110);
                         Debug.Log("??????");
                     }
                 }
                 else if (!bh && zc)
                 {
                     Debug.Log("xueren");
                     ms = "Gift_Chaozhi1";
                     item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9109);
                     Debug.Log("??????");
                 }
                 else if (bh && !zc)
                 {
                     Debug.Log("chiyan");
                     ms = "Gift_Chaozhi2";
                     item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9110);
                     Debug.Log("??????");
                 }
                break;
            // Same pattern as 9107, keyed on items 11 and 10. With neither owned, sz above 5 picks
            // 9117 and anything else picks 9118. With only 10 owned the result is 9117, and with
            // only 11 owned it is 9118.
            case 9108:
                 bool yj = MonoBehaviorSingletonCreate<Shop>.Instance.HasPurchasedItem(11);
                 bool pbcy = MonoBehaviorSingletonCreate<Shop>.Instance.HasPurchasedItem(10);
                 if (!yj && !pbcy)
                 {
                     if (sz > 5)
                     {
                          Debug.Log("tanxianjia");
                         ms = "Gift_jueseTanxianjia";
                         item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9117);
                         Debug.Log("???????");
                     }
                     else
                     {
                          Debug.Log("yisheng");
                         ms = "Gift_jueseYisheng";
                         item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9118);
                         Debug.Log("??????");
                     }
                 }
                 else if (!yj && pbcy)
                 {
                     Debug.Log("xueren");
                     ms = "Gift_jueseTanxianjia";
                     item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9117);
                     Debug.Log("???????");
                 }
                 else if (yj && !pbcy)
                 {
                     Debug.Log("chiyan");
                     ms = "Gift_jueseYisheng";
                     item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9118);
                     Debug.Log("??????");
                 }
             break;
        }
        // The pack popup's result goes to ShowPacketName, which buys through the item field set
        // above.
        GUI3DPopupManager.Instance.ShowPopup(ms, new GUI3DPopupManager.OnCloseCallback(this.ShowPacketName));
    }

    /// <summary>
    /// For every pack except 9106, a result whose underlying value is 0 buys the chosen item
    /// through the Shop. For 9106, No buys through the Shop, and the result with value 0 pays with
    /// in-game soft cash instead.
    /// </summary>
    private void ShowPacketName(GUI3DPopupManager.PopupResult result)
    {
        if (this.Item.Id != 9106)
        {
            if ((int)result == 0)
            {
                MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase2));
            }
        }
        else
        {
            // This comparison runs before the value-0 check, so No takes the Shop purchase path
            // for this pack.
            if (result == GUI3DPopupManager.PopupResult.No)
            {
                MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase2));
            }
            else if ((int)result == 0)
            {
                // The balance check keeps soft cash from going below zero. With 200000 the balance
                // drops to 20000; with 150000 the warning popup shows and nothing changes.
                if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 180000)
                {
                    Debug.Log(this.Item.Id+"++++++++++++++++++++++++++++++++++++"+item.Id);
                    // The flag and the deduction are both set before Save, so they are persisted
                    // together. The item is then marked purchased and Refresh redraws the slot as
                    // owned.
                    GameDataBase<GameData>.Instance.EndlessStrength = true;
                    GameDataBase<GameData>.Instance.PlayerSoftCash -= 180000;
                    GameDataBase<GameData>.Instance.Save();
                    MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9106).Purchased = true;
                    Debug.Log(MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9106).Purchased);
                    this.Refresh();
                }
                else
                {
                    GUI3DPopupManager.Instance.ShowPopup("NormalWarn", "您当前金币不足,请立即前往充值!");
                }
            }
        }
    }

    /// <summary>
    /// Buys the item field chosen by BuyPacket, not the slot's own item, when the result's
    /// underlying value is 0.
    /// </summary>
    private void BuyConfirm(GUI3DPopupManager.PopupResult result)
    {
        if((int)result == 0)
        {
            MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase2));
        } 
    }

    /// <summary>
    /// Close handler for the price confirmation in OnRelease; it buys the slot's own item and
    /// redraws through OnPurchase2.
    /// </summary>
    private void BuyConfirm2(GUI3DPopupManager.PopupResult result)
    {
        if ((int)result == 0)
        {
            MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(this.Item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase2));
        }
    }

    /// <summary>
    /// Routes a confirmed tap. Owned or free items lead to tag actions, equip, select or an info
    /// popup. Market items lead to a direct store purchase or a gift popup. Everything else opens
    /// the buy popup. An analytics event is sent before the coming-soon check, so taps on
    /// coming-soon items are still counted.
    /// </summary>
    private void Confirm(GUI3DPopupManager.PopupResult result)
    {
        if ((int)result == 0)
        {
            Debug.Log((this.Item.Purchased +"  "+(MonoBehaviorSingletonCreate<Shop>.Instance.GetItemPrice(this.Item) == 0)+"  " + !((this.Item is MarketItemInfo))));
                Debug.Log("点击页面商城 ：" + this.Item.Id);
                MM.onEvent("2", "pageshop" + this.Item.Id, string.Empty, string.Empty, string.Empty);
            if (this.Item.ComingSoon)
            {
                return;
            }
            // HD art is used only when the quality setting allows it and both HD group and HD name
            // are non-empty. Otherwise the normal picture is used everywhere below.
            bool flag = QualityManager.HasHDIcons() && this.Item.HdPictureGroup != null && this.Item.HdPictureGroup != string.Empty && this.Item.HdPictureName != null && this.Item.HdPictureName != string.Empty;
            Debug.Log(this.Item.Purchased + "  " + (MonoBehaviorSingletonCreate<Shop>.Instance.GetItemPrice(this.Item) == 0) + "  " + !((this.Item is MarketItemInfo)));
            // Owned items go here, as do items priced 0 that are not market-backed. A zero-priced
            // market item with Market set falls through to the store branch instead.
            if (this.Item.Purchased || (MonoBehaviorSingletonCreate<Shop>.Instance.GetItemPrice(this.Item) == 0 && (!(this.Item is MarketItemInfo) || !((this.Item as MarketItemInfo).Market))))
            {
                GUI3DSkinType texture;
                if (flag)
                {
                    texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.HdPictureGroup, this.Item.HdPictureName);
                }
                else
                {
                    texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.PictureGroup, this.Item.PictureName);
                }
                // Tagged items run their social or link action instead of equip or select, even
                // though they count as owned or free.
                if (this.Item.Tag == "OfferWall")
                {
                    OfferWallManager.ShowOfferWall();
                }
                else if (this.Item.Tag == "Twitter")
                {
                    GUI3DPopupManager.Instance.ShowPopup(this.ConfirmURL, this.Item.Description, this.Item.Name, texture, new GUI3DPopupManager.OnCloseCallback(this.OnConfirmTwitter));
                }
                else if (this.Item.Tag == "Facebook")
                {
                    GUI3DPopupManager.Instance.ShowPopup(this.ConfirmURL, this.Item.Description, this.Item.Name, texture, new GUI3DPopupManager.OnCloseCallback(this.OnConfirmFacebook));
                }
                else if (this.Item.Tag == "OpenURL")
                {
                    GUI3DPopupManager.Instance.ShowPopup(this.ConfirmURL, this.Item.Description, this.Item.Name, texture, new GUI3DPopupManager.OnCloseCallback(this.OnConfirmURL));
                }
                else
                {
                    if (this.Item.Equippable)
                    {
                        if (this.Item.Equipped)
                        {
                            // Equip changes are allowed only in the main menu or while no mob
                            // mission is active. An equipped item is removed only if it is marked
                            // Unequippable; otherwise tapping it does nothing.
                            if (this.Item.Unequippable && (Loader.GetLevel() == Loader.GetMainMenuLevelName() || !MonoBehaviorSingleton<MobMissionManager>.Instance.IsMobActive))
                            {
                                MonoBehaviorSingletonCreate<Shop>.Instance.Unequip(this.Item, false);
                            }
                        }
                        else if (Loader.GetLevel() == Loader.GetMainMenuLevelName() || !MonoBehaviorSingleton<MobMissionManager>.Instance.IsMobActive)
                        {
                            MonoBehaviorSingletonCreate<Shop>.Instance.Equip(this.Item);	
							   if (this.ExecuteBackTransitionOnSelect)
                                {
                                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(this.BackTransition, false);
                                }
                        }
                    }
                    else if (this.Item.Selectable)
                    {
                        // A selected item is unselected when allowed. A selected World item that
                        // cannot be unselected reopens the difficulty popup instead.
                        if (this.Item.Selected)
                        {
                            if (Loader.GetLevel() == Loader.GetMainMenuLevelName() || !MonoBehaviorSingleton<MobMissionManager>.Instance.IsMobActive)
                            {
                                if (this.Item.Unselectable)
                                {
                                    MonoBehaviorSingletonCreate<Shop>.Instance.Unselect(this.Item);
                                }
                                else if (this.Item.Tag == "World")
                                {
                                    GUI3DPopupManager.Instance.ShowPopup("SelectDifficulty");
                                }
                            }
                        }
                        else if (Loader.GetLevel() == Loader.GetMainMenuLevelName() || !MonoBehaviorSingleton<MobMissionManager>.Instance.IsMobActive)
                        {
                            MonoBehaviorSingletonCreate<Shop>.Instance.Select(this.Item);
                            if (this.Item.Tag == "World")
                            {
                                GUI3DPopupManager.Instance.ShowPopup("SelectDifficulty");
                            }
                            if (this.ExecuteBackTransitionOnSelect)
                            {
                                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(this.BackTransition, false);
                            }
                        }
                    }
                    else
                    {
                        // args hands the item itself to the info or buy popup. When HD art is
                        // used, the HD material is loaded with the normal texture alongside it
                        // before the popup opens.
                        object[] args = new object[]
                        {
                            this.Item
                        };
                        if (flag)
                        {
                            texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.HdPictureGroup, this.Item.HdPictureName);
                            GUI3DSkinType texture2 = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.PictureGroup, this.Item.PictureName);
                            GUI3DGlobalParameters.Instance.LoadHDMaterial(texture, texture2, false);
                        }
						else
						{
							texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.PictureGroup, this.Item.PictureName);
						}
                        Debug.Log(this.Item.Name + "提示信息：" + texture);
                        // libao and coins items are bought straight away without a callback; every
                        // other type only shows a popup.
                        if (this.Item.Type == "libao" || this.Item.Type == "coins")
                        {
                              MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(this.Item.Id);
                        }
                        else
                        {
							// Gift items open a popup named BuyPopup plus the item id, except item
							// 9009, which opens nothing.
							if (this.Item.Type == "gift")
							{	
								if (this.Item.Id != 9009)
								{
									GUI3DPopupManager.Instance.ShowPopup(this.BuyPopup + this.Item.Id, this.Item.Description, this.Item.Name, texture, args);
								}
							}
							else
							{
							   GUI3DPopupManager.Instance.ShowPopup(this.ItemInfoPopup, this.Item.Description, this.Item.Name, texture, args);
							}
                        }
                    }
                }
            }
            else if (this.Item is MarketItemInfo && (this.Item as MarketItemInfo).Market)
            {
                if (MonoBehaviorSingletonCreate<Shop>.Instance.DebugMode && this.Item.Tag != "OfferWall" && this.Item.Tag != "Twitter" && this.Item.Tag != "Facebook" && this.Item.Tag != "OpenURL")
                {
                    MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(this.Item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase));
                }
                else if (this.Item.Type != "gift")
                {
                    MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(this.Item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase));
                }
                else
                {
                    object[] paramz = new object[]
                    {
                        this.Item,
                        this.PageSlider
                    };
                    // texture3 is used only in the log line below; the popup itself is opened by
                    // name.
                    GUI3DSkinType texture3 = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.GiftPictureGroup, this.Item.GiftPictureName);
                    Debug.Log(this.Item.Name + " 图片 " + texture3 + "  " + this.Item.GiftPictureGroup + "  " + this.Item.GiftPictureName);
                    GUI3DPopupManager.Instance.ShowPopup(this.BuyPopup + this.Item.Id + "_0", new GUI3DPopupManager.OnCloseCallback(this.OnCloseBuyPopup), paramz);
                }
            }
            else
            {
                // Priced, non-market items reach this branch. HD material is loaded with the last
                // argument true here, unlike the owned-item path, and the buy popup's result goes
                // to OnCloseBuyPopup.
                object[] paramz2 = new object[]
                {
                    this.Item,
                    this.PageSlider
                };
                GUI3DSkinType texture4;
                if (flag)
                {
                    texture4 = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.HdPictureGroup, this.Item.HdPictureName);
                    GUI3DSkinType texture5 = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.PictureGroup, this.Item.PictureName);
                    GUI3DGlobalParameters.Instance.LoadHDMaterial(texture4, texture5, true);
                }
                else
                {
                    texture4 = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.PictureGroup, this.Item.PictureName);
                }
                Debug.Log("购买提示框" + this.BuyPopup + "  -- " + texture4);
                GUI3DPopupManager.Instance.ShowPopup(this.BuyPopup, this.Item.Description, this.Item.Name, texture4, new GUI3DPopupManager.OnCloseCallback(this.OnCloseBuyPopup), paramz2);
            }
        }
    }
    private void OnConfirmTwitter(GUI3DPopupManager.PopupResult res)
	{
		if (res == GUI3DPopupManager.PopupResult.Yes)
		{

		}
	}
	
	/// <summary>
	/// Only Yes starts the Facebook flow; any other result leaves the popup result alone.
	/// </summary>
	private void OnConfirmFacebook(GUI3DPopupManager.PopupResult res)
	{
		if (res == GUI3DPopupManager.PopupResult.Yes)
		{
			this.StartFacebook();
		}
	}
	
	/// <summary>
	/// OpenURL items must be MarketItemInfo, since the cast throws otherwise. The URL opens first,
	/// then the item is bought through the Shop.
	/// </summary>
	private void OnConfirmURL(GUI3DPopupManager.PopupResult res)
	{
		if (res == GUI3DPopupManager.PopupResult.Yes)
		{
			Application.OpenURL(((MarketItemInfo)this.Item).Url);
			MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(this.Item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase));
		}
	}
	
	/// <summary>
	/// Redraws the slot from scratch. It first merges purchases stored in PlayerPrefs, then clears
	/// the texts it may fill. It then picks one of three states: coming soon, owned or free, or for
	/// sale. Finally it draws the upgrade pips and the consumable count.
	/// </summary>
	public override void Refresh()
	{
		if (this.Item == null)
		{
			return;
		}

        // The stored value is a "|"-separated id list. For example, "12|9106|" splits into "12",
        // "9106" and an empty string; the empty part is skipped and a matching id marks the item
        // purchased. A match only ever sets Purchased to true, and any non-numeric part makes
        // int.Parse throw.
        string ids = PlayerPrefs.GetString("purchasedId", string.Empty);        
        string [] idse = ids.Split('|');
        for (int g = 0; g < idse.Length; g++)
        {
            if (idse[g] != string.Empty)
            {
                if (int.Parse(idse[g]) == this.Item.Id)
                {
                    this.Item.Purchased = true;
                    Debug.Log(this.Item.Id + "  Purchased");
                }
                else
                {
                    Debug.Log(this.Item.Id + " Not Purchased");
                }
            }
        }

		// These texts and the discount badge are reset on every call, so values from a previous
		// item do not linger. The sale check further down turns the badge back on when it applies.
		if (this.UpgradeCounter != null)
		{
			this.UpgradeCounter.Text = string.Empty;
		}
		if(this.FreeText != null)
		{
			this.FreeText.Text = string.Empty;
		}
		if (this.DiscountIcon != null)
		{
			this.DiscountIcon.SetVisible(false);
		}
		if (this.Name != null) 
        {
            // Available means enabled, equipped or already bought. Only available items show their
            // real name and description; the rest show the unlock-level text.
            if (this.Item.Enabled || this.Item.Equipped || MonoBehaviorSingletonCreate<Shop>.Instance.HasPurchasedItem(this.Item.Id))
			{
                int number = 0;
                // On this carrier and card type, the last character of the name is dropped and the
                // rest is parsed and capped at 20. For example, "30X" becomes 30, then 20, shown
                // as "20元". If parsing fails, the catch shows the full name unchanged.
                if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
                {
                    try
                    {
                        number = int.Parse(this.Item.Name.Substring(0, this.Item.Name.Length - 1));
                        if (number > 20)
                        {
                            number = 20;
                        }
                        if (this.Name)
                        {
                            this.Name.SetText(number + "元");
                        }
                    }
                    catch
                    {
						this.Name.SetText(this.Item.Name);
                    }
                }
                else if (this.Name)
                {
					this.Name.SetText(this.Item.Name);
                }

                // Same cap applied to the description: "50" shows as "20". A non-numeric
                // description falls back to the raw text.
                if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
                {
                    try
                    {
                        number = int.Parse(this.Item.Description);
                        if (number > 20)
                        {
                            number = 20;
                        }
                        if (this.Depict)
                        {
                            this.Depict.SetText("" + number);
                        }
                    }
                    catch
                    {
                        if (this.Depict)
                        {
                            this.Depict.SetText(this.Item.Description);
                        }
                    }
                }
                else if (this.Depict)
                {
                    this.Depict.SetText(this.Item.Description);
                }
                // 如果此酱油已经购买就不在显示未解锁文字
                if(this.clone)
                {
                    UnityEngine.GameObject.Destroy(this.clone.gameObject);
                    this.Name.transform.localPosition = new Vector3(0,172,-1);
                }
                
            }
            else
            {//处理商城中未买卖的图标
				
				// Locked items show the unlock level that RewardsManager returns for this id,
				// followed by the level suffix.
				this.Name.SetText(MonoBehaviorSingleton<RewardsManager>.Instance.GetLevelRewardsById(this.Item.Id)+"级解锁");

                // Only avatar item instances get the category caption. The panel three levels up
                // picks the category word, and any unknown panel gets the generic word. All three
                // parents must exist, which the null checks guard.
                if (transform.name == "AvatarSelectItem(Clone)" || transform.name == "AvatarShopItem(Clone)")
                {
					if (transform.parent != null && transform.parent.parent != null && transform.parent.parent.parent != null)
					{
						string ss = string.Empty; 
						switch(transform.parent.parent.parent.name)
						{
						  case "Characters" ://角色
						  case "SelectCharacterPanel":
						      ss = "角色";
					          break;
						  case "SelectHatsPanel" :
							  ss = "帽子";//icons/Hats
							  break;
						  case "SelectScarfPanel" ://围脖
							  ss = "围巾";//icons/Scarf
							  break;
						  case "SelectSnowboardPanel" :
							  ss = "滑雪板";//icons/Snowboard
							  break;
						  case "Gears":
						      ss = "装备";
						      break;
						   default :
						      ss = "物品";
						     break;
						}
	                    // The clone is created once per slot and reused on later refreshes. It
	                    // takes Name's place at y 172, while Name itself drops to y -130 to show
	                    // the level text.
	                    if(!this.clone)
		                {
		                    // 当酱油未解锁时显示神秘应用
		                    this.clone = (GUI3DText)UnityEngine.GameObject.Instantiate(this.Name, Name.transform.position, Name.transform.rotation);
							this.clone.transform.parent = transform;
							this.clone.transform.localScale = Name.transform.localScale;
							this.clone.transform.localPosition = new Vector3(0,172,-1);
		                }
						if(this.clone)
						{
							this.clone.Text = "神秘" + ss;
						}
						this.Name.transform.localPosition = new Vector3(0,-130,-1);
					}
                }
            }
        }
        // Icons are rebuilt here only while the object is active. OnRefreshAssets and
        // OnInactivePage rebuild them on their own as well.
        if (gameObject.activeInHierarchy)
        {
            this.SetIcon();
        }

		// The buy button shows only for unpurchased items; the for-sale branch applies the same
		// rule again for enabled items.
		if (this.Button != null)
		{
			if (!this.Item.Purchased)
			{
				this.Button.SetVisible(true);
			}
			else
			{
				this.Button.SetVisible(false);
			}
		}

		// Coming-soon items hide every price, equip and select widget and show only the background
		// and the coming-soon marker.
		if (this.Item.ComingSoon)
		{
			if (this.PurchasedIcon != null)
			{
				this.PurchasedIcon.SetVisible(false);
			}
			if (this.Background != null)
			{
				this.Background.SetVisible(true);
			}
			if (this.EquippedFrame != null)
			{
				this.EquippedFrame.SetVisible(false);
			}
			if (this.EquippedBackground != null)
			{
				this.EquippedBackground.SetVisible(false);
			}
			if (this.UseBackground != null)
			{
				this.UseBackground.SetVisible(false);
			}
			if (this.UnequipBackground != null)
			{
				this.UnequipBackground.SetVisible(false);
			}
			if (this.SelectBackground != null)
			{
				this.SelectBackground.SetVisible(false);
			}
			if (this.PriceBackground != null)
            {
                this.PriceBackground.SetVisible(false);
            }
            if (this.HardCashPriceBackground != null)
            {
                this.HardCashPriceBackground.SetVisible(false);
            }
            if (this.Price != null)
			{
				this.Price.SetVisible(false);
			}
            if (this.HardCashPrice != null)
            {
                this.HardCashPrice.SetVisible(false);
            }
            if (this.EquippedFrame != null)
			{
				this.EquippedFrame.SetVisible(false);
			}
			if (this.EquippedBackground != null)
			{
				this.EquippedBackground.SetVisible(false);
			}
            if (this.SelectedFrame != null)
            {
                this.SelectedFrame.SetVisible(false);
            }
            if (this.SelectedBackground != null)
            {
                this.SelectedBackground.SetVisible(false);
            }
			if (this.UseBackground != null)
			{
				this.UseBackground.SetVisible(false);
			}
			if (this.SelectBackground != null)
			{
				this.SelectBackground.SetVisible(false);
			}
			if (this.ComingSoon != null)
			{
				this.ComingSoon.SetVisible(true);
			}
		}
        else if (this.Item.Purchased || (this.Item.Enabled && MonoBehaviorSingletonCreate<Shop>.Instance.GetItemPrice(this.Item) == 0 && (!(this.Item is MarketItemInfo) || !(this.Item as MarketItemInfo).Market || (this.Item as MarketItemInfo).PriceDollars == 0f)))
		{
			if (this.FreeText != null)
			{
				this.FreeText.Text = GUI3DLocalization.Instance.GetText("Shop", "Free!",string.Empty);
			}	
			// Equipped items show the equipped background. An Unequippable item shows the unequip
			// background instead of the frame; otherwise the frame is shown.
			if (this.Item.Equippable && this.Item.Equipped)
			{
				if (this.PurchasedIcon != null)
				{
					this.PurchasedIcon.SetVisible(false);
				}
				if (this.Background != null)
				{
					this.Background.SetVisible(false);
				}
				if (this.EquippedBackground != null)
				{
					this.EquippedBackground.SetVisible(true);
				}
				if (this.Item.Unequippable)
				{
					if (this.EquippedFrame != null)
					{
						this.EquippedFrame.SetVisible(false);
					}
					if (this.UnequipBackground != null)
					{
						this.UnequipBackground.SetVisible(true);
					}
				}
				else
				{
					if (this.UnequipBackground != null)
					{
						this.UnequipBackground.SetVisible(false);
					}
					if (this.EquippedFrame != null) this.EquippedFrame.SetVisible(false);
					if (this.EquippedFrame != null)
					{
						this.EquippedFrame.SetVisible(true);
					}
				}
				if (this.UseBackground != null)
				{
					this.UseBackground.SetVisible(false);
				}
				if (this.SelectBackground != null)
				{
					this.SelectBackground.SetVisible(false);
				}
			}
			else if (this.Item.Selectable && this.Item.Selected)
			{
				if (this.PurchasedIcon != null)
				{
					this.PurchasedIcon.SetVisible(false);
				}
				if (this.Background != null)
				{
					this.Background.SetVisible(false);
				}
                if (this.SelectedFrame != null)
                {
                    this.SelectedFrame.SetVisible(true);
                }
                if (this.SelectedBackground != null)
                {
                    this.SelectedBackground.SetVisible(true);
                }
                if (this.UseBackground != null)
				{
					this.UseBackground.SetVisible(false);
				}
				if (this.SelectBackground != null)
				{
					this.SelectBackground.SetVisible(false);
				}
			}
			else
			{
				if (this.PurchasedIcon != null)
				{
					this.PurchasedIcon.SetVisible(false);
				}
				if (this.Background != null)
				{
					this.Background.SetVisible(true);
					// An unpurchased libao item in the free state draws no background.
					if ((this.Item.Type.Equals("libao")) && !(this.Item.Purchased))
					{
						this.Background.SetVisible(false);
					}
				}
				if (this.EquippedFrame != null)
				{
					this.EquippedFrame.SetVisible(false);
				}
				if (this.EquippedBackground != null)
				{
					this.EquippedBackground.SetVisible(false);
				}
				if (this.UnequipBackground != null)
				{
					this.UnequipBackground.SetVisible(false);
				}
                if (this.SelectedFrame != null)
                {
                    this.SelectedFrame.SetVisible(false);
                }
                if (this.SelectedBackground != null)
                {
                    this.SelectedBackground.SetVisible(false);
                }
                if (this.UseBackground != null)
				{
					// Use and select prompts appear only where OnRelease would allow the change.
					// IsAvailable is checked before Instance here, so the check also works when no
					// mob mission manager exists.
					if (this.Item.Equippable && (Loader.GetLevel() == Loader.GetMainMenuLevelName() || !MonoBehaviorSingleton<MobMissionManager>.IsAvailable() || !MonoBehaviorSingleton<MobMissionManager>.Instance.IsMobActive))
					{
						this.UseBackground.SetVisible(true);
					}
					else
					{
						this.UseBackground.SetVisible(false);
					}
				}
				if (this.SelectBackground != null)
				{
					if (this.Item.Selectable && (Loader.GetLevel() == Loader.GetMainMenuLevelName() || !MonoBehaviorSingleton<MobMissionManager>.IsAvailable() || !MonoBehaviorSingleton<MobMissionManager>.Instance.IsMobActive))
					{
						this.SelectBackground.SetVisible(true);
					}
					else
					{
						this.SelectBackground.SetVisible(false);
					}
				}
			}
			if (this.ComingSoon != null)
			{
				this.ComingSoon.SetVisible(false);
			}
			if (this.PriceBackground != null)
            {
                this.PriceBackground.SetVisible(false);
            }
			if (this.HardCashPriceBackground != null)
			{
				this.HardCashPriceBackground.SetVisible(false);
			}
			if (this.Price != null)
			{
				this.Price.SetVisible(false);
			}
			if (this.HardCashPrice != null)
			{
				this.HardCashPrice.SetVisible(false);
			}
			// Upgradeable items show MaxedOut instead of a purchased mark in this state.
			if (this.Item.Upgradeable > 0 && this.MaxedOut != null)
			{
				if (this.PurchasedIcon != null)
				{
					this.PurchasedIcon.SetVisible(false);
				}
				this.MaxedOut.SetVisible(true);
				if (this.Purchased != null)
				{
					this.Purchased.SetVisible(false);
				}
			}
			else
			{
				if (this.PurchasedIcon != null && this.Item.Purchased)
				{
					this.PurchasedIcon.SetVisible(true);
				}
				if (this.MaxedOut != null)
				{
					this.MaxedOut.SetVisible(false);
				}
				// The purchased label appears only for items with a nonzero price, so free items
				// are not labelled as bought.
				if (this.Purchased != null)
				{
					if (MonoBehaviorSingletonCreate<Shop>.Instance.GetItemPrice(this.Item) != 0)
					{
						this.Purchased.SetVisible(true);
					}
					else
					{
						this.Purchased.SetVisible(false);
					}
				}
			}
			if (this.CoinIcon != null)
            {
                this.CoinIcon.SetVisible(false);
            }
            if (this.HardCashIcon != null)
            {
                this.HardCashIcon.SetVisible(false);
            }
        }
        else
        {
            if (this.PurchasedIcon != null)
            {
                this.PurchasedIcon.SetVisible(false);
            }
            if (this.ComingSoon != null)
            {
                this.ComingSoon.SetVisible(false);
            }
            if (this.Background != null)
            {
                this.Background.SetVisible(true);
                if ((this.Item.Id != 0) && (this.Item.Type != string.Empty) && (this.Item.Type.Equals("libao")) && !(this.Item.Purchased))
                {
                    this.Background.SetVisible(false);
                }
            }
            if (this.EquippedFrame != null)
            {
                this.EquippedFrame.SetVisible(false);
            }
            if (this.EquippedBackground != null)
            {
                this.EquippedBackground.SetVisible(false);
            }
            if (this.UnequipBackground != null)
            {
                this.UnequipBackground.SetVisible(false);
            }
            if (this.SelectedFrame != null)
            {
                this.SelectedFrame.SetVisible(false);
            }
            if (this.SelectedBackground != null)
            {
                this.SelectedBackground.SetVisible(false);
            }
            if (this.UseBackground != null)
            {
                this.UseBackground.SetVisible(false);
            }
            if (this.SelectedBackground != null)
            {
                this.SelectedBackground.SetVisible(false);
            }
            // priceBg and priceText collect the price widgets to show. Hard-cash items prefer the
            // hard-cash widgets and fall back to the coin ones when those are not assigned.
            GUI3DObject priceBg = null;
            GUI3DText priceText = null;
            if (this.Item.Enabled)
            {
				if (this.Button != null)
				{
					if (!this.Item.Purchased)
					{
						this.Button.SetVisible(true);
					}
					else
					{
						this.Button.SetVisible(false);
					}
				}
				if (this.Item.HardCash)
                {
                    if (this.PriceBackground != null)
                    {
                        this.PriceBackground.SetVisible(false);
                    }
                    if (this.Price != null)
                    {
                        this.Price.SetVisible(false);
                    }
                    if (this.HardCashPriceBackground != null)
                    {
                        priceBg = this.HardCashPriceBackground;
                    }
                    else
                    {
                        priceBg = this.PriceBackground;
                    }
                    if (this.HardCashPrice != null)
                    {
                        priceText = this.HardCashPrice;
                    }
                    else
                    {
                        priceText = this.Price;
                    }
                    if (this.HardCashIcon != null)
                    {
                        this.HardCashIcon.SetVisible(true);
                    }
                    else if (this.CoinIcon != null)
                    {
                        this.CoinIcon.SetVisible(true);
                    }
                }
                else
                {
                    if (this.HardCashPriceBackground != null)
                    {
                        this.HardCashPriceBackground.SetVisible(false);
                    }
                    if (this.HardCashPrice != null)
                    {
                        this.HardCashPrice.SetVisible(false);
                    }
                    if (this.CoinIcon != null)
                    {
                        this.CoinIcon.SetVisible(true);
                    }
                    if (this.HardCashIcon != null)
                    {
                        this.HardCashIcon.SetVisible(false);
                    }
                    priceBg = this.PriceBackground;
                    priceText = this.Price;
                }
                if (priceBg != null)
                {
                    priceBg.SetVisible(true);
                }
                if (priceText != null)
                {
                    priceText.SetVisible(true);
                    // Market items show their local currency price with the currency suffix.
                    // Everything else shows the shop price formatted by StringUtil.
                    if (this.Item is MarketItemInfo && (this.Item as MarketItemInfo).Market)
                    {
						priceText.Text = (this.Item as MarketItemInfo).LocalCurrencyPrice + "元";
					}
                    else
                    {
                        priceText.SetText(StringUtil.FormatNumbers(MonoBehaviorSingletonCreate<Shop>.Instance.GetItemPrice(this.Item)));
                    }
                }
				if (this.MaxedOut != null)
				{
					this.MaxedOut.SetVisible(false);
				}
				if (this.Purchased != null)
				{
					this.Purchased.SetVisible(false);
				}
                // The discount badge shows only when a current, unexpired sale targets this item
                // and all three badge widgets are assigned. For example, a discount of 25 reads
                // "25%".
                if (MonoBehaviorSingletonCreate<SalesManager>.Instance != null && MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale != null && 
                    !MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale.HasExpired() && 
                    MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale.itemId == this.Item.Id && 
                    this.DiscountIcon != null && this.PercentText != null && this.OffText != null)
                {
                    this.DiscountIcon.SetVisible(true);
                    this.PercentText.Text = MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale.discount.ToString() + "%";
                    this.OffText.Text = GUI3DLocalization.Instance.GetText("Shop", "off", "!BAD_TEXT!");
                }
			}
			else
			{
				// Disabled items hide the button and the prices, but show both currency icons.
				if (this.Button != null)
				{
					this.Button.SetVisible(false);
				}
				if (this.PriceBackground != null)
				{
					this.PriceBackground.SetVisible(false);
				}
				if (this.Price != null)
				{
					this.Price.SetVisible(false);
				}
				if (this.HardCashPriceBackground != null)
				{
					this.HardCashPriceBackground.SetVisible(false);
				}
				if (this.PriceBackground != null)
				{
					this.PriceBackground.SetVisible(false);
				}
				if (this.HardCashPrice != null)
				{
					this.HardCashPrice.SetVisible(false);
				}
				if (this.Price != null)
				{
					this.Price.SetVisible(false);
				}
				if (this.HardCashIcon != null)
				{
					this.HardCashIcon.SetVisible(true);
				}
				if (this.CoinIcon != null)
				{
					this.CoinIcon.SetVisible(true);
				}
			}
		}
		// Pips below Item.Upgrades are shown and the rest are hidden. For example, with
		// Upgradeable 5 and Upgrades 2, indices 4, 3 and 2 are hidden and 0 and 1 are shown. A
		// negative Upgrades is first clamped to 0 on the item itself.
		if (this.Item.Upgradeable > 0)
		{
			if (this.Upgrades != null)
			{
				if (this.Item.Upgrades < 0)
				{
					this.Item.Upgrades = 0;
				}
				for (int i = this.Item.Upgradeable - 1; i >= this.Item.Upgrades; i--)
				{
					this.Upgrades[i].SetVisible(false);
				}
				for (int j = 0; j < this.Item.Upgrades; j++)
				{
					this.Upgrades[j].SetVisible(true);
				}
			}
			if (this.UpgradeContainer != null)
			{
				this.UpgradeContainer.SetVisible(true);
			}
			if (this.UpgradeCounter != null)
			{
				// The upgrade value is read with a default of 0 and truncated to int. The counter
				// appears only when ShowCounter is set and the count exceeds 1, as in "x3".
				int count = (int)MonoBehaviorSingletonCreate<Shop>.Instance.GetItemUpgradeVal(this.Item.Id, 0f);
				if (this.Item.ShowCounter && count > 1)
				{
					this.UpgradeCounter.Text = "x" + count;
				}
				else
				{
					this.UpgradeCounter.Text = string.Empty;
				}
			}
		}
		else
		{
			if (this.Upgrades != null && this.Upgrades.Length > 0)
			{
				for (int k = 0; k < this.Upgrades.Length; k++)
				{
					this.Upgrades[k].SetVisible(false);
				}
			}
			if (this.UpgradeContainer != null)
			{
				this.UpgradeContainer.SetVisible(false);
			}
		}
		if (this.Item.Consumable)
		{
			if (this.ConsumableCount != null)
			{
				// Counts up to 98 are shown as numbers; at 99 or more the text is just "+".
				if (this.Item.Count < 99)
				{
					this.ConsumableCount.Text = string.Empty + this.Item.Count.ToString();
				}
				else
				{
					this.ConsumableCount.Text = "+";
				}
			}
			if (this.Stamp != null)
			{
				this.Stamp.SetVisible(true);
			}
		}
		else
		{
			if (this.ConsumableCount != null)
			{
				this.ConsumableCount.Text = string.Empty;
			}
			if (this.Stamp != null)
			{
				this.Stamp.SetVisible(false);
			}
		}
	}

    protected override void OnActivePage()
    {
        base.OnActivePage();
    }

    /// <summary>
    /// Rebuilds only the icons, leaving the rest of the slot as it is; an unbound slot is skipped.
    /// </summary>
    protected override void OnRefreshAssets()
    {
        if (this.Item == null)
        {
            return;
        }
        this.SetIcon();
    }

    /// <summary>
    /// When the page leaves view, the icons are rebuilt and blinking stops, which also puts the
    /// slot's scale back to one.
    /// </summary>
    protected override void OnInactivePage()
    {
        base.OnInactivePage();
        if (this.Item == null)
        {
            return;
        }
        this.SetIcon();
        this.DisableBlink();
    }

    private void SetIcon()
    {
        // The background icon is hidden first and shown again only if this item defines a
        // background picture, so a recycled slot does not keep an old background.
        if(Iconbg)
            Iconbg.gameObject.SetActive(false);
        SetSkillIcon();
		if (this.Item != null && this.Icon != null)
		{
			bool flag = QualityManager.HasHDIcons() && this.Item.HdPictureGroup != null && this.Item.HdPictureGroup != string.Empty && this.Item.HdPictureName != null && this.Item.HdPictureName != string.Empty;
			this.Icon.InvertHorizontalUV = this.Item.InvertH;
			this.Icon.ObjectSize = Vector2.zero;
			GUI3DSkinType texture;
			if (flag && this.Item.HdPictureGroup != null && this.Item.HdPictureGroup != string.Empty && this.Item.HdPictureName != null && this.Item.HdPictureName != string.Empty)
			{
				texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.HdPictureGroup, this.Item.HdPictureName);
				GUI3DSkinType texture2 = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.PictureGroup, this.Item.PictureName);
				GUI3DGlobalParameters.Instance.LoadHDMaterial(texture, texture2, false);
			}
			else
			{
				texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.PictureGroup, this.Item.PictureName);
			}
			// Rotation is in degrees about the forward axis; 0 resets to no rotation.
			if (this.Item.Rotation != 0)
			{
				this.Icon.transform.localRotation = Quaternion.AngleAxis((float)this.Item.Rotation, Vector3.forward);
			}
			else
			{
				this.Icon.transform.localRotation = Quaternion.identity;
			}
			// Scale is a percentage: 150 gives 1.5 on every axis, and 0 means the default scale of
			// 1.
			if (this.Item.Scale != 0)
			{
				this.Icon.transform.localScale = new Vector3((float)this.Item.Scale / 100f, (float)this.Item.Scale / 100f, (float)this.Item.Scale / 100f);
			}
			else
			{
				this.Icon.transform.localScale = Vector3.one;
			}
			// Items that are neither enabled nor purchased are tinted black, so locked items show
			// as silhouettes.
			if (!this.Item.Enabled && !this.Item.Purchased)
			{
				this.Icon.color = Color.black;
				this.Icon.DuplicateMaterial = true;
			}
			else
			{
				this.Icon.color = Color.white;
				this.Icon.DuplicateMaterial = true;
			}
			// Items 112 and 113 use a material without alpha. They are also placed at a fixed
			// position below, which overrides their offsets.
			if (Item.Id == 112 || Item.Id == 113)
			   Icon.NoAlphaMaterial = true;
			else
			    Icon.NoAlphaMaterial = false;
			this.Icon.RefreshMaterial(texture);
			if (this.Item.BgPictureGroup != null && this.Item.BgPictureGroup != string.Empty && this.Item.BgPictureName != null && this.Item.BgPictureName != string.Empty)
			{
                if (Iconbg)
                    Iconbg.gameObject.SetActive(true);
				GUI3DSkinType texture3 = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.BgPictureGroup, this.Item.BgPictureName);
				this.Iconbg.ObjectSize = Vector2.zero;
				this.Iconbg.RefreshMaterial(texture3);
			}
			// The icon position is the base icon position plus the item's offsets. For example, a
			// base of (0, 50, 0) with OffsetX 10 and OffsetY -5 gives (10, 45, 0).
			Vector3 pos = this.iconPosition;
			pos.x += (float)this.Item.OffsetX;
			pos.y += (float)this.Item.OffsetY;
			this.Icon.transform.localPosition = pos;
			if (Item.Id == 112 || Item.Id == 113)
			{
                this.Icon.transform.localPosition = new Vector3(0, 80, -2);
			}
		}
		else
		{
            Debuger.Log("刷新 图片Item" + Item.Id);
		}
    }

	/// <summary>
	/// Each of the five skill slots is cleared with DestroyMesh and rebuilt at 40 by 40 only if its
	/// picture name is non-empty. Without a skill group, or for disabled items, the shared parent
	/// is hidden and every slot is cleared.
	/// </summary>
	private void SetSkillIcon()
	{
		if (this.Item != null && this.skillIcon != null)
		{
			if (this.Item.Enabled && this.Item.SkillPictureGroup!=null && this.Item.SkillPictureGroup!=string.Empty)
			{
                skillIcon[0].transform.parent.gameObject.SetActive(true);
				skillIcon[0].DestroyMesh();
				if(this.Item.SkillPictureName1!=null && this.Item.SkillPictureName1!=string.Empty)
				{
					GUI3DSkinType texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.SkillPictureGroup, this.Item.SkillPictureName1);
					// Assigning a Vector3 where the other icons get a Vector2 drops the z
					// component, so the size becomes 40 by 40.
					this.skillIcon[0].ObjectSize = Vector3.one*40;
					this.skillIcon[0].RefreshMaterial(texture);
				}
		
				skillIcon[1].DestroyMesh();
				if(this.Item.SkillPictureName2!=null && this.Item.SkillPictureName2!=string.Empty)
				{
					GUI3DSkinType texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.SkillPictureGroup, this.Item.SkillPictureName2);
					this.skillIcon[1].ObjectSize = Vector3.one*40;
					this.skillIcon[1].RefreshMaterial(texture);
				}
				
				skillIcon[2].DestroyMesh();
				if(this.Item.SkillPictureName3!=null && this.Item.SkillPictureName3!=string.Empty)
				{
					GUI3DSkinType texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.SkillPictureGroup, this.Item.SkillPictureName3);
					this.skillIcon[2].ObjectSize = Vector3.one*40;
					this.skillIcon[2].RefreshMaterial(texture);
				}
				
				skillIcon[3].DestroyMesh();
				if(this.Item.SkillPictureName4!=null && this.Item.SkillPictureName4!=string.Empty)
				{
					GUI3DSkinType texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.SkillPictureGroup, this.Item.SkillPictureName4);
					this.skillIcon[3].ObjectSize = Vector3.one*40;
					this.skillIcon[3].RefreshMaterial(texture);
				}
				
				skillIcon[4].DestroyMesh();
				if(this.Item.SkillPictureName5!=null && this.Item.SkillPictureName5!=string.Empty)
				{
					GUI3DSkinType texture = GUI3DGlobalParameters.Instance.GetSkinType(this.Item.SkillPictureGroup, this.Item.SkillPictureName5);
					this.skillIcon[4].ObjectSize = Vector3.one*40;
					this.skillIcon[4].RefreshMaterial(texture);
				}
			}
			else
			{
                if (skillIcon.Length != 0)
                    skillIcon[0].transform.parent.gameObject.SetActive(false);
				for(int i=0; i < this.skillIcon.Length; i++)
				{
					this.skillIcon[i].DestroyMesh();
				}
			}
		}
	}

    /// <summary>
    /// On Yes, Refresh is attached to the Shop's PurchaseRefresh, so the slot redraws when the
    /// purchase finishes. If the item is already purchased when the popup closes, it is then
    /// equipped or selected under the same mob-mission rule as taps.
    /// </summary>
    private void OnCloseBuyPopup(GUI3DPopupManager.PopupResult result)
    {
		Debug.Log("回调" + this.Item.Id);
        if ((int)result == (int)GUI3DPopupManager.PopupResult.Yes)
        {
            MonoBehaviorSingletonCreate<Shop>.Instance.PurchaseRefresh += new ShopBase<Shop>.OnRefreshItems(this.Refresh);
        }
        if ((int)result == (int)GUI3DPopupManager.PopupResult.Yes)
        {
            if ((Loader.GetLevel() == Loader.GetMainMenuLevelName() || !MonoBehaviorSingleton<MobMissionManager>.IsAvailable() || !MonoBehaviorSingleton<MobMissionManager>.Instance.IsMobActive))
            {
                if (this.Item.Equippable && this.EquipOnBuy && this.Item.Purchased)
                {
                    MonoBehaviorSingletonCreate<Shop>.Instance.Equip(this.Item);
                    if (this.ExecuteBackTransitionOnSelect)
                    {
                        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(this.BackTransition, false);
                    }
                }
                else if (this.Item.Selectable && this.EquipOnBuy && this.Item.Purchased)
                {
                    MonoBehaviorSingletonCreate<Shop>.Instance.Select(this.Item);
                    if (this.ExecuteBackTransitionOnSelect)
                    {
                        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(this.BackTransition, false);
                    }
                }
            }
        }
        // The slot redraws on every close, whether the player confirmed or cancelled.
        this.Refresh();
    }

    /// <summary>
    /// On Yes, the shop GUI is reused if it is already active and activated otherwise, and then
    /// switched to the money tab.
    /// </summary>
    private void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {
        if ((int)result == (int)GUI3DPopupManager.PopupResult.Yes)
        {
            GUI3D shopGui = null;
            if (MonoBehaviorSingleton<GUI3DManager>.Instance.IsActive(this.ShopGUI))
            {
                shopGui = MonoBehaviorSingleton<GUI3DManager>.Instance.GetGUI(this.ShopGUI);
            }
            else
            {
                shopGui = MonoBehaviorSingleton<GUI3DManager>.Instance.Activate(this.ShopGUI, true, true);
            }
            GUI3DTabControl tabControl = shopGui.GetComponentInChildren<GUI3DTabControl>();
            if (tabControl != null)
            {
                tabControl.SwitchToTab(this.MoneyTab);
            }
            else
            {
                Debug.Log("Can't find TabControl");
            }
        }
    }

    /// <summary>
    /// Ok closes the current popup with Yes. Error closes it with No, logs the raw error and shows
    /// a generic message in the Error popup. Any other result just closes with No.
    /// </summary>
    private void OnPurchase(ShopBase<Shop>.PurchaseResult res, string error)
    {
        if ((int)res == (int)ShopBase<Shop>.PurchaseResult.Ok)
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
        }
        else if (res == ShopBase<Shop>.PurchaseResult.Error)
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
            Debug.LogError("Purchase failed: " + error);
            error = "The operation could not be completed";
            GUI3DPopupManager.Instance.ShowPopup(this.Error, error, "Error");
        }
        else
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        }
    }

    /// <summary>
    /// Scale resets to one, so the pulse starts from the neutral size; Update does the actual
    /// pulsing.
    /// </summary>
    public void EnableBlink()
    {
        this.blinking = true;
        base.transform.localScale = Vector3.one;
    }

    public void DisableBlink()
    {
        this.blinking = false;
        base.transform.localScale = Vector3.one;
    }

    public void Update()
    {
        if (this.blinking)
        {
            // PingPong at half real-time speed swings between 0 and 0.25, so scale runs from 0.875
            // to 1.125 and back once per second. Real time keeps the pulse going even when the
            // game's time scale is 0.
            float scale = 1f + Mathf.PingPong(Time.realtimeSinceStartup * 0.5f, 0.25f) - 0.125f;
            base.transform.localScale = new Vector3(scale, scale, 1f);
        }
    }

    /// <summary>
    /// Posting waits for the server date; the rest of the flow continues in OnFBCheckDate.
    /// </summary>
    private void StartFacebook()
    {
        ServerDate.Instance.GetServerDate(new ServerDateBackEndRes(this.OnFBCheckDate));
    }

    private void OnFBCheckDate(DateTime date)
    {
        // A missing server date (MinValue) is let through. Otherwise the gap is measured in whole
        // days, truncated, so 2 days and 23 hours still passes and 3 days does not.
        DateTime today = new DateTime(System.DateTime.UtcNow.Ticks, DateTimeKind.Utc);

        if (date == DateTime.MinValue || Mathf.Abs((today - date).Days) <= 2)
        {
            Debug.Log("Checking if Facebook is logged in...");
            if (!SolnoLioSocial.Instance.IsFacebookLoggedIn())
            {
                Debug.Log("Facebook is not logged in...");
                // Handlers are attached before LoginFacebook is called, so the login result is
                // caught. Each handler detaches both of them again.
                SolnoLioSocial.fbLoginDidSucceedEvent += new System.Action(this.FacebookPost);

                SolnoLioSocial.fbLoginDidFailEvent += new Action<string>(this.OnFacebookLoginFailed);

                Debug.Log("Showing Facebook login dialog...");
                SolnoLioSocial.Instance.LoginFacebook();
            }
            else
            {
                Debug.Log("Facebook already logged in...");
                this.FacebookPost();
            }
        }
        else
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
            GUI3DPopupManager.Instance.ShowPopup(this.Error, "It's too soon to tweet now, try again later!", "Error");
        }
    }

    private void FacebookPost()
    {
        // Login handlers are removed here because this method is also the login-success handler.
        // Removing a handler that is not attached has no effect in C#.
        SolnoLioSocial.fbLoginDidSucceedEvent -= new System.Action(this.FacebookPost);
        SolnoLioSocial.fbLoginDidFailEvent -= new System.Action<string>(this.OnFacebookLoginFailed);
        SolnoLioSocial.fbRequestSucceededEvent += new System.Action(this.OnFacebookPost);
        SolnoLioSocial.fbRequestFailedEvent += new System.Action<string>(this.OnFacebookPostFailed);
        Debug.Log("Posting on Facebook...");

        // UnityEngine.Random.Range with int bounds excludes the maximum, so the template index is
        // 0 to 4 and the picture number below is 1 to 3.
        int templateIndex = UnityEngine.Random.Range(0, 5);
        string link = string.Empty;
        string message = string.Empty;
        // The FacebookPost text table is loaded before GetText reads a template from it.
        GUI3DLocalization.Instance.Load("FacebookPost");

        link = "https://play.google.com/store/apps/details?id=com.telvenia.skiingfred";
        message = GUI3DLocalization.Instance.GetText("FacebookPost", templateIndex, link);


        int rand = UnityEngine.Random.Range(1, 4);
        string picture = "http://www.telvenia.example/skiingfred/facebookimages/skf" + rand + ".png";
        SolnoLioSocial.Instance.PostFacebookMessage(message, "Skiing Fred", message, "Skiing Fred", picture, link);
    }

    private void OnFacebookLoginFailed(string error)
    {
        SolnoLioSocial.fbLoginDidSucceedEvent -= new System.Action(this.FacebookPost);
        SolnoLioSocial.fbLoginDidFailEvent -= new System.Action<string>(this.OnFacebookLoginFailed);
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        GUI3DPopupManager.Instance.ShowPopup(this.Error, "Login to Facebook has failed...", "Error");
        Debug.Log("Login on Facebook failed...");
    }

    /// <summary>
    /// A successful post records today's date, buys the item as the reward and closes the popup.
    /// The request handlers are detached first so they do not fire again on later posts.
    /// </summary>
    private void OnFacebookPost()
    {
        SolnoLioSocial.fbRequestSucceededEvent -= new System.Action(this.OnFacebookPost);
        SolnoLioSocial.fbRequestFailedEvent -= new Action<string>(this.OnFacebookPostFailed);
        PlayerAccount.GameData.LastFacebookDate = DateTime.Now.Date;
        MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(this.Item.Id, new ShopBase<Shop>.OnPurchase(this.OnPurchase));
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        Debug.Log("Posting on Facebook successful...");
    }

    /// <summary>
    /// Detaches both request handlers, closes the popup with No and reports the failure in the
    /// Error popup.
    /// </summary>
    private void OnFacebookPostFailed(string error)
    {
        SolnoLioSocial.fbRequestSucceededEvent -= new System.Action(this.OnFacebookPost);
        SolnoLioSocial.fbRequestFailedEvent -= new Action<string>(this.OnFacebookPostFailed);
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        GUI3DPopupManager.Instance.ShowPopup(this.Error, "Facebook post failed...", "Error");
        Debug.Log("Posting on Facebook failed...");
    }

    /// <summary>
    /// Ignores both the result and the error, and only redraws the slot so it matches whatever
    /// state the Shop now holds.
    /// </summary>
    private void OnPurchase2(ShopBase<Shop>.PurchaseResult res, string error)
    {
        Refresh();
    }
}
