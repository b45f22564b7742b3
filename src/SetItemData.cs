/*
 * Binds one shop item, chosen by itemType, to name, description, count, price and icon widgets and
 * handles its buy button. Start fetches the item, subscribes OnRelease and fills the widgets
 * through RefreshData. A press leads to one of three paths. A gift item shows a popup whose yes
 * button buys buyitem through ShowPacketName. An affordable item is bought with soft cash and
 * RefreshItemNum redraws its count. Otherwise a coin pack sized to the shortfall is offered, and
 * OnCloseBuyPopup either opens the shop or buys that pack through OnCloseNotEnoughMoney.
 */
using UnityEngine;

public class SetItemData : MonoBehaviour {


    public ItemIDType itemType;  // 道具的类别
    public ItemInfo item;
    public ItemInfo buyitem;

    public GUI3DText name;
    public GUI3DText description;
    public GUI3DText count;
    public GUI3DText price;
    public GUI3DObject ItemIcon;
    public GUI3DObject title;
    public GUI3DButton buyButton;

    // Use this for initialization
    void Awake() {

    }

    void Start() {
        // The enum value, cast to int, is the key for the shop lookup.
        item = Shop.Instance.GetItem((int)itemType);
        if (buyButton) {
            buyButton.ReleaseEvent +=  new GUI3DInteractiveObject.OnReleaseEvent(OnRelease);
        }
        RefreshData();
        // Magnet hides the whole count row, though RefreshData and RefreshItemNum still write
        // item.Upgrades into its text.
        if (itemType == ItemIDType.Magnet && count != null) {
            count.transform.parent.gameObject.SetActive(false);
        }
    }

    void OnRelease(GUI3DOnReleaseEvent evt) {
        // k is drawn once per press, in 0..10, and drives each random gift choice below.
        float k=Random.Range(0f, 10f);
        // An item marked SDKBuy does nothing here beyond logging.
        if (item.SDKBuy)
        {
            Debug.Log("金币购买");
        }
        else if (item is MarketItemInfo)
        {
            string name = string.Empty;
            // Each gift id sets the popup name and the item that the popup's yes button buys.
            switch (item.Id)
            {
                case 9105:
                    name = "Gift_daoju1";
                    buyitem = Shop.Instance.GetItem(9119);
                    break;
                case 9107:
                    // The offer depends on which of items 20 and 19 is owned. With neither owned,
                    // k above 5 picks the 9109 offer and otherwise the 9110 offer, each about half
                    // the time. With only 19 owned, the 9109 offer is shown; with only 20 owned,
                    // the 9110 offer.
                    bool a = Shop.Instance.HasPurchasedItem(20);
                    bool b = Shop.Instance.HasPurchasedItem(19);
                    if (!a && !b)
                    {
                        if (k > 5)
                        {
                            print("xueren");
                            name = "Gift_Chaozhi1";
                            buyitem = Shop.Instance.GetItem(9109);
                            Debug.Log("??????");
                        }
                        else
                        {
                            print("chiyan");
                            name = "Gift_Chaozhi2";
                            buyitem = Shop.Instance.GetItem(9110);
                            Debug.Log("??????");
                        }
                    }
                    else if (!a && b)
                    {
                        print("xueren");
                        name = "Gift_Chaozhi1";
                        buyitem = Shop.Instance.GetItem(9109);
                        Debug.Log("??????");
                    }
                    else if (a && !b)
                    {
                        print("chiyan");
                        name = "Gift_Chaozhi2";
                        buyitem = Shop.Instance.GetItem(9110);
                        Debug.Log("??????");
                    }
                    break;
                case 9108:
                    // Same pattern for items 11 and 10: with neither owned, k chooses between the
                    // 9117 and 9118 offers; with only 10 owned, 9117 is offered; with only 11
                    // owned, 9118.
                    bool a1 = Shop.Instance.HasPurchasedItem(11);
                    bool b1 = Shop.Instance.HasPurchasedItem(10);
                    if (!a1 && !b1)
                    {
                        if (k > 5)
                        {
                            print("tanxianjia");
                            name = "Gift_jueseTanxianjia";
                            buyitem = Shop.Instance.GetItem(9117);
                            Debug.Log("???????");
                        }
                        else
                        {
                            print("yisheng");
                            name = "Gift_jueseYisheng";
                            buyitem = Shop.Instance.GetItem(9118);
                            Debug.Log("??????");
                        }
                    }
                    else if (!a1 && b1)
                    {
                        print("xueren");
                        name = "Gift_jueseTanxianjia";
                        buyitem = Shop.Instance.GetItem(9117);
                        Debug.Log("???????");
                    }
                    else if (a1 && !b1)
                    {
                        print("chiyan");
                        name = "Gift_jueseYisheng";
                        buyitem = Shop.Instance.GetItem(9118);
                        Debug.Log("??????");

                    }
                    break;
                case 9122:
                    // Three-way draw on k: below 3 is about 30%, 3 up to 6.5 about 35%, and the
                    // rest about 35%.
                    if (k < 3)
                    {
                        name = "Gift_TimeTehui1";
                        buyitem = Shop.Instance.GetItem(9111);
                        Debug.Log("推送特惠礼包1");
                    }
                    else if (k < 6.5)
                    {
                        name = "Gift_TimeTehui2";
                        buyitem = Shop.Instance.GetItem(9112);
                        Debug.Log("推送特惠礼包2");
                    }
                    else
                    {
                        name = "Gift_TimeTehui3";
                        buyitem = Shop.Instance.GetItem(9113);
                        Debug.Log("推送特惠礼包3");
                    }
                    break;
            }
            if (buyButton != null)
            {
                Debug.Log("" + buyButton.name);
            }
            // ShowPacketName runs when the popup closes and buys buyitem only on yes.
            GUI3DPopupManager.Instance.ShowPopup(name, ShowPacketName);
        }
        else if (GameDataBase<GameData>.Instance.PlayerSoftCash >= item.GetPrice())
        {
            // With enough soft cash the shop makes the purchase, and RefreshItemNum redraws the
            // count afterwards.
            Shop.Instance.Purchase(item.Id, RefreshItemNum);

        }
        else
        {
            Debug.Log("金币不足");
            int a = (int)item.GetPrice() - GameDataBase<GameData>.Instance.PlayerSoftCash;
            object[] items = { Shop.Instance.GetItem(2000) };
            // The coin shortfall picks a pack from the "coins" list, which is read by index 0 to 3
            // and so needs at least four entries. Up to 6000 takes the first pack, up to 15000 the
            // second, up to 38000 the third, and anything more the fourth. E.g. a price of 10000
            // with 2000 in hand leaves 8000 and selects the second pack.
            int itemCost = Shop.Instance.GetItemPrice(item) - GameDataBase<GameData>.Instance.PlayerSoftCash;
            ItemInfo[] coinItems = Shop.Instance.GetItemsByType("coins");
            string coinName = "null";
            string coinPrice = "null";
            if (itemCost > 0 && itemCost <= 6000)
            {
                coinName = coinItems[0].Name;
                // The pack's Description is shown in the message as its price.
                coinPrice = coinItems[0].Description;
            }
            else if (itemCost <= 15000)
            {
                coinName = coinItems[1].Name;
                coinPrice = coinItems[1].Description;
            }
            else if (itemCost <= 38000)
            {
                coinName = coinItems[2].Name;
                coinPrice = coinItems[2].Description;
            }
            else
            {
                coinName = coinItems[3].Name;
                coinPrice = coinItems[3].Description;
            }
            // When MM.GetEnoughMoneyType() is true, the message names the pack and its price.
            // OnCloseBuyPopup repeats this check, so yes then buys that pack, while otherwise yes
            // leads to the shop.
            if (MM.GetEnoughMoneyType())
            {
                GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", ("您的金币不足,是否花费 " + coinPrice + "元 购买" + coinName + "？"), new GUI3DPopupManager.OnCloseCallback(OnCloseBuyPopup));  //这个是点击弹出购买金币

            }
            else
            {
                GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足了,确定购买金币么!", new GUI3DPopupManager.OnCloseCallback(OnCloseBuyPopup));  //这个是点击弹出购买金币
            }
        }
    }

    private void ShowPacketName(GUI3DPopupManager.PopupResult result) {
        if (result == GUI3DPopupManager.PopupResult.BUTTON_YES)
        {
            Shop.Instance.Purchase(buyitem.Id);
        }
    }

    void callbackConfirm(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.BUTTON_YES)
        {
            Shop.Instance.Purchase(buyitem.Id);
        }
    }
    void OnCloseBuyPopup(GUI3DPopupManager.PopupResult res)
    {
        if (res == GUI3DPopupManager.PopupResult.BUTTON_YES)
        {
            // This is the same check as in OnRelease, so the action matches the message the player
            // saw.
            if (!MM.GetEnoughMoneyType())
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoShop", false);
            }
            else
            {
                OnCloseNotEnoughMoney(res);
            }
        }
    }
    void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {
        Debug.Log("关闭钻石不足" + item.GetPrice() + "/" + GameDataBase<GameData>.Instance.PlayerSoftCash);
        // Removing a handler that was never added leaves the event unchanged, so this line has no
        // effect on the direct call from OnCloseBuyPopup.
        MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
        if (result == GUI3DPopupManager.PopupResult.BUTTON_YES)
        {
            bool canbuy = false;
            // The shortfall is recomputed at close time with the same tiers as OnRelease, so the
            // pack bought matches the one named in the message as long as cash has not changed in
            // between.
            int itemCost = Shop.Instance.GetItemPrice(item) - GameDataBase<GameData>.Instance.PlayerSoftCash;
            Debug.Log("需购买：：" + itemCost);
            ItemInfo[] coinItems = Shop.Instance.GetItemsByType("coins");
            if (itemCost > 0 && itemCost <= 6000)
            {
				Debuger.Log("弹出商城 ："+coinItems[0].Id);
                MM.onEvent("2", "pushshop" + 20, string.Empty, string.Empty, string.Empty);
                if (Shop.Instance.Purchase(coinItems[0].Id))
                {
                    canbuy = true;
                }
            }
            else if (itemCost <= 15000)
            {
				Debuger.Log("弹出商城 ："+coinItems[1].Id);
                MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);
                if (Shop.Instance.Purchase(coinItems[1].Id))
                {
                    canbuy = true;
                }
            }
            else if (itemCost <= 38000)
            {
				Debuger.Log("弹出商城 ："+coinItems[2].Id);
                MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);
                if (Shop.Instance.Purchase(coinItems[2].Id))
                {
                    canbuy = true;
                }
            }
            else
            {
				Debuger.Log("弹出商城 ："+coinItems[3].Id);
                MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);
                if (Shop.Instance.Purchase(coinItems[3].Id))
                {
                    canbuy = true;
                }
            }
        }
    }

    void RefreshData() {
        if (item != null)
        {
            if (name)
            {
                name.Text = item.Name;
            }
            if (description)
            {
                // The text is written but its object is hidden, so the description stays out of
                // view until something else shows it.
                description.gameObject.SetActive(false);
                description.Text = item.Description;
            }
            if (count)
            {
                // Magnet shows item.Upgrades instead of item.Count.
                if (itemType == ItemIDType.Magnet)
                {
                    count.Text = item.Upgrades.ToString();
                }
                else
                {
                    count.Text = item.Count.ToString();
                }
            }
            if (price)
            {
                price.Text = item.GetPrice().ToString();
            }
            if (ItemIcon)
            {
                ItemIcon.RefreshMaterial(item.PictureGroup, item.PictureName);
            }
        }

    }
    void RefreshItemNum(Shop.PurchaseResult res, string error)
    {
        Debug.Log("刷新Item数量················");
        if (count)
        {
            if (itemType == ItemIDType.Magnet)
            {
                // For Magnet the price is also re-read after a purchase; this whole refresh is
                // skipped when no count widget is assigned.
                if (price)
                {
                    price.Text = item.GetPrice().ToString();
                }
                count.Text = item.Upgrades.ToString();
            }
            else
            {
                count.Text = item.Count.ToString();

            }

        }
    }
    void Update() {

    }
    void OnDisable() {
    }
    void OnEnable() {
    }

}
