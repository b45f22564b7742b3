/*
 * A page-slider entry for a shop item. Tapping an owned item equips it and goes back. Tapping an
 * unowned item opens a buy popup with its formatted price. Confirming the popup routes through
 * Shop: MarketItemInfo items buy with a result callback, and other items check money first. A
 * shortfall offers a jump to the shop's money tab. Refresh hides or shows the price widgets and
 * runs on creation and after each purchase.
 */
using UnityEngine;

public class AvatarItem : PageSliderItem
{
    public GUI3DObject CoinIcon;
    public GUI3DText Price;
    public GUI3DObject PriceContainer;

    /// <summary>
    /// Names handed to the GUI and popup managers to find the shop GUI, its money tab and the
    /// popups shown while buying.
    /// </summary>
    public string ShopGUI;
    public string MoneyTab;

    public string ItemInfoPopup;

    public string BuyPopup;
    public string NotEnoughMoneyPopup;

    public string Processing;

    public string Error;

    private OnGUIActivated onGuiActive = null;

    public override void Create(ItemInfo item, GUI3DPageSlider pageSlider)
    {
        base.Create(item, pageSlider);
        // Runs after base.Create so the price widgets match the item just passed in.
        Refresh();
    }

    protected override void OnRelease(GUI3DOnReleaseEvent evt)
    {
        if (Item.Purchased)
        {
            Shop.Instance.Equip(Item.Id);
            GUI3DManager.Instance.ExecuteTransition("Back");
        }
        else
        {
            GUI3DSkinType skinType = GUI3DGlobalParameters.Instance.GetSkinType(Item.PictureGroup, Item.PictureName);
            // OnCloseBuyPopup receives the player's answer when this popup closes.
            GUI3DPopupManager.Instance.ShowPopup(BuyPopup, Item.Description, Item.Name, skinType, OnCloseBuyPopup);

            // The price is written onto the popup right after it opens. If the current popup has
            // no BuyPopup component, no price is set.
            if (GUI3DPopupManager.Instance.CurrentPopup != null)
            {
                BuyPopup popup = GUI3DPopupManager.Instance.CurrentPopup.GetComponent<BuyPopup>();
                if (popup != null)
                {
                    popup.Price.SetText(StringUtil.FormatNumbers(Shop.Instance.GetItemPrice(Item)));
                }
            }
        }
    }

    public override void OnPurchase()
    {
        Refresh();
    }

    public override void Refresh()
    {
        // Free items are treated like owned ones and show no price, coin icon or container. Each
        // widget is null-checked, so a prefab may omit any of them.
        if (Item.Purchased || (Shop.Instance.GetItemPrice(Item) == 0))
        {
            if (Price != null)
            {
                Price.SetVisible(false);
            }
            if (CoinIcon != null)
            {
                CoinIcon.SetVisible(false);
            }
            if (PriceContainer != null)
            {
                PriceContainer.SetVisible(false);
            }
        }
        else
        {
            if (Price != null)
            {
                Price.SetVisible(true);
                Price.SetText(StringUtil.FormatNumbers(Shop.Instance.GetItemPrice(Item)));
            }
            if (CoinIcon != null)
            {
                CoinIcon.SetVisible(true);
            }
            if (PriceContainer != null)
            {
                PriceContainer.SetVisible(true);
            }
        }
    }

    private void OnCloseBuyPopup(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            // For market items, a false return from Purchase means funds were short. Other items
            // are checked with CheckMoney first and then bought without a callback.
            if (Item is MarketItemInfo)
            {
                if (!Shop.Instance.Purchase(Item.Id, OnPurchase))
                {
                    GUI3DPopupManager.Instance.ShowPopup(NotEnoughMoneyPopup, OnCloseNotEnoughMoney);
                }
            }
            else
            {
                if (Shop.Instance.CheckMoney(Item.Id))
                {
                    Shop.Instance.Purchase(Item.Id);
                }
                else
                {
                    GUI3DPopupManager.Instance.ShowPopup(NotEnoughMoneyPopup, OnCloseNotEnoughMoney);
                }
            }
        }
    }

    private void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            // OnShopActive is passed as this transition's callback.
            GUI3DManager.Instance.ExecuteTransition("GoShop", OnShopActive);
        }
    }

    private void OnShopActive(bool res)
    {
        // Looks up the shop GUI by name and switches its tab control to MoneyTab. If no tab
        // control is found, it only logs.
        GUI3D gui = GUI3DManager.Instance.GetGUI(ShopGUI);

        GUI3DTabControl tabControl = gui.GetComponentInChildren<GUI3DTabControl>();
        if (tabControl != null)
        {
            tabControl.SwitchToTab(MoneyTab);
        }
        else
        {
            Debug.Log("Can't find TabControl");
        }
    }

    /// <summary>
    /// Closes the buy popup with Yes on Ok and with No otherwise. Only the Error result also opens
    /// an error popup, using a generic message when the error text is empty.
    /// </summary>
    private void OnPurchase(Shop.PurchaseResult res, string error)
    {
        if (res == Shop.PurchaseResult.Ok)
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
        }
        else if(res == Shop.PurchaseResult.Error)
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
            if (error == string.Empty)
            {
                error = "The operation could not be completed";
            }
            GUI3DPopupManager.Instance.ShowPopup(Error, error, "Error");
        }
        else
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        }
    }

    private delegate void OnGUIActivated();
}
