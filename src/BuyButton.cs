/*
 * Works out which shop item a pressed 3D button stands for and buys it. OnRelease takes the item
 * from a component on the parent objects, or otherwise from the button's own name. OnBuyItem then
 * takes one of three routes. SDK items open a pack popup. Affordable items are bought at once and
 * the nearby UI is refreshed. For unaffordable ones a prompt is shown, and its answer goes through
 * callbackShop or OnCloseNotEnoughMoney, which buy a coin pack sized to the shortfall and then the
 * item. The item and buyItem fields carry the choice from the press to these popup callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class BuyButton : MonoBehaviour {

    private GUI3DButton button;
    private ItemInfo item;
    private ItemInfo jinbilibao;
    /// <summary>
    /// Static, so the counters are shared by every BuyButton instance and keep growing for the
    /// whole run.
    /// </summary>
    private static int PressNo1 = 0;
    private static int PressNo2=0;


    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps OnRelease attached only while the
    /// object is active, so enabling it again does not add a second handler. The GUI3DButton is
    /// fetched on first use.
    /// </summary>
    void OnEnable()
    {
        if (button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent += OnRelease;

    }
    void OnDisable()
    {
        if (button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent -= OnRelease;
    }

  

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        

        // Lookup order matters. A target named Buy_Button takes the avatar from the grandparent's
        // Preferences_New. Otherwise a ShopItem on the parent wins over a SelectItem. Because item
        // is a field, if no branch assigns it, the item from an earlier press stays and the name
        // switch below is skipped.
        if (evt.Target.name.Equals("Buy_Button"))
        {
            item = transform.parent.parent.GetComponent<Preferences_New>().AvatarNow;
            
            
        }
        else if (transform.parent.GetComponent<ShopItem>())
        {
            item = transform.parent.GetComponent<ShopItem>().Item;
        }
        else if (transform.parent.GetComponent<SelectItem>())
        {
            item = transform.parent.GetComponent<SelectItem>().ItemNow;
        }

        // Reached only when no parent gave an item. The GameObject's own name maps to a fixed shop
        // id, and a name not listed leaves item null, so OnBuyItem returns at once.
        if (item == null)
        {
            Debug.Log("游戏暂停界面" + base.name);

            switch (base.name)
            {
                case "Item_Resurrection":
                    Debug.Log("点击复活道具");
                    item = Shop.Instance.GetItem(211);
                    break;
                case "Item_Shield":
                    Debug.Log("点击护盾道具");
                    item = Shop.Instance.GetItem(200);
                    break;
                case "Item_Sprint":
                    Debug.Log("点击冲刺道具");
                    item = Shop.Instance.GetItem(201);
                    break;
                case "Gift_tehui":
                    Debug.Log("点击特惠礼包");
                    item = Shop.Instance.GetItem(9001);
                    break;
                case "Gift_chaozhi":
                    Debug.Log("点击超值礼包");
                    item = Shop.Instance.GetItem(9002);
                    break;

            }
            
        }

        OnBuyItem();
    }

    /// <summary>
    /// One-shot handler. OnBuyItem attaches it to Shop.Instance.PurchaseRefresh just before a
    /// purchase, and it detaches itself here after running. The this != null test skips the
    /// ShopItem refresh once the component has been destroyed.
    /// </summary>
    private void PurchaseRefresh()
    {
        if (this != null && transform.parent.gameObject)
        {
            if (transform.parent.gameObject.GetComponent<ShopItem>())
            {
                transform.parent.gameObject.GetComponent<ShopItem>().Refresh();
            }
        }
        Shop.Instance.PurchaseRefresh -= PurchaseRefresh;
        Debug.Log("page" + item.Id);
        MM.onEvent("2", "page" + item.Id, string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// Buys buyItem, which OnBuyItem assigns just after ShowPopup returns. This relies on the
    /// answer arriving after that assignment.
    /// </summary>
    private void Avatarcallback(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            Shop.Instance.Purchase(buyItem.Id);

        }

    }

    void callbackConfirm2(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            Shop.Instance.Purchase(buyItem.Id);
        }
    }

    void OnBuyItem()
    {
        if (item == null)
        {
            return;
        }


        // SDK items are not bought here. Ids 20, 19, 11 and 10 each open their pack popup and
        // store the pack in buyItem for Avatarcallback; any other SDK id does nothing.
        if (item.SDKBuy)
        {
            Debug.Log("SDK购买" + item.Name + item.Id);
            switch (item.Id)
            {
                case 20:
                    PressNo1++;
                    GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1", callback: Avatarcallback);
                    buyItem = Shop.Instance.GetItem(9109);
                    Debug.Log("推送雪人礼包");
                    break;
                case 19:
                    PressNo2++;
                    GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2", callback: Avatarcallback);
                    buyItem = Shop.Instance.GetItem(9110);
                    Debug.Log("推送恶魔礼包");
                    break;
                case 11:
                    GUI3DPopupManager.Instance.ShowPopup("Gift_jueseTanxianjia", callback: Avatarcallback);
                    buyItem = Shop.Instance.GetItem(9117);
                    Debug.Log("推送探险家礼包");
                    break;
                case 10:
                    GUI3DPopupManager.Instance.ShowPopup("Gift_jueseYisheng", callback: Avatarcallback);
                    buyItem = Shop.Instance.GetItem(9118);
                    Debug.Log("推送医生礼包");
                    break;
            }

            return;
        }
        // Affordable path. The refresh handler is attached before Purchase so it is already in
        // place if Purchase raises the event.
        if (Shop.Instance.CheckMoney(item.Id))
        {
            Debuger.Log("点击购买");
            int pirce = 0;
            // This value is only reported, never charged. HardCash prices are multiplied by 500
            // before going to MM.onEvent, so a price of 6 is sent as 3000.
            if (item.HardCash)
                pirce = Shop.Instance.GetItemPrice(item) * 500;
            else
                pirce = Shop.Instance.GetItemPrice(item);

            Shop.Instance.PurchaseRefresh += PurchaseRefresh;
            
            //购买成功
            if (Shop.Instance.Purchase(item.Id))
            {
                Debuger.Log("购买成功11111111物品id:" + item.Id + "         物品价格：" + pirce);
                MM.onEvent("3", string.Empty + item.Id, string.Empty + pirce, string.Empty, string.Empty);


                // After a successful buy, the parent's ShopItem is refreshed, or, if the parent
                // has none, the grandparent's Preferences_New buttons are.
                if (transform.parent.gameObject)
                {
                    if (transform.parent.gameObject.GetComponent<ShopItem>())
                    {
                        transform.parent.gameObject.GetComponent<ShopItem>().Refresh();
                    }
                    else if (transform.parent.parent.GetComponent<Preferences_New>())
                    {
                        transform.parent.parent.GetComponent<Preferences_New>().RefreshButton();
                    }
                }
                // A non-consumable item whose Upgradeable is 0 or less hides this button after
                // purchase.
                if (!item.Consumable && item.Upgradeable <= 0)
                {
                    transform.gameObject.SetActive(false);
                }
                if (SelectItem.Instance)
                {
                    SelectItem.Instance.OnRefreshBtn();
                }
            }
            else
            {
                Debug.Log("购买失败");
            }

        }
        else
        {
            //点钻石购买
            if (item.HardCash || item is MarketItemInfo)
            {
                
                // HardCash and MarketItemInfo items get a plain warning, but the answer still goes
                // to OnCloseNotEnoughMoney, which buys a coin pack on Yes.
                GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足，请充值！", callback: OnCloseNotEnoughMoney);
            }
                //点货币购买
            else
            {
                // The soft-cash shortfall picks which "coins" item the prompt names, using the
                // same bands as OnCloseNotEnoughMoney: up to 6000 gives index 0, up to 15000 index
                // 1, up to 38000 index 2, anything larger index 3. For example, a price of 20000
                // with 4000 cash leaves 16000, so index 2. GetItemsByType must return at least
                // four entries.
                int price = Shop.Instance.GetItemPrice(item) - GameDataBase<GameData>.Instance.PlayerSoftCash;

                ItemInfo[] timeP = Shop.Instance.GetItemsByType("coins");
                string name = "null";
                string time = "null";
                // A shortfall of 0 or below fails this first test but passes price <= 15000, so it
                // selects index 1.
                if (price > 0 && price <= 6000)
                {
                    name = timeP[0].Name;
                    time = timeP[0].Description;
                }
                else if (price <= 15000)
                {
                    name = timeP[1].Name;
                    time = timeP[1].Description;
                }
                else if (price <= 38000)
                {
                    name = timeP[2].Name;
                    time = timeP[2].Description;
                }
                else if (price <= 158000)
                {
                    name = timeP[3].Name;
                    time = timeP[3].Description;
                }
                else
                {
                    name = timeP[3].Name;
                    time = timeP[3].Description;
                }
                // MM.GetEnoughMoneyType() chooses the prompt wording, and callbackShop reads the
                // same value again to decide what Yes does.
                if (MM.GetEnoughMoneyType())
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足,是否花费 " + time + "元 购买" + name + "？", callback: callbackShop);
                else
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足,是否现在充值？", callback: callbackShop);

            }

        }

    }



    /// <summary>
    /// When MM.GetEnoughMoneyType() is false, Yes only runs the GoShop transition and any other
    /// answer does nothing. When it is true, every answer is forwarded to OnCloseNotEnoughMoney,
    /// which ignores anything but Yes.
    /// </summary>
    private void callbackShop(GUI3DPopupManager.PopupResult result)
    {
        if (!MM.GetEnoughMoneyType())
        {
            if (result == GUI3DPopupManager.PopupResult.Yes)
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoShop", false);
            }
        }
        else
        {
            OnCloseNotEnoughMoney(result);
        }

    }




    void callbackConfirm(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            Debug.Log("00");
            if (jinbilibao == null)
            {
                return;
            }

            Shop.Instance.Purchase(jinbilibao.Id);
        }
    }

    void callback(GUI3DPopupManager.PopupResult result)
    {
        Debug.Log("aa");
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            Shop.Instance.Purchase(jinbilibao.Id);
        }
    }
    /// <summary>
    /// Runs OnCloseNotEnoughMoney as if the player had answered Yes.
    /// </summary>
    void DelayBuy()
    {
        OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult.Yes);
    }
    ItemInfo buyItem;
    static Dictionary<string, int> hf;
    /// <summary>
    /// On Yes, buys in two steps. First it buys the coin pack matching the shortfall, using the
    /// same bands as OnBuyItem. Only if that purchase returns true does it buy item itself. A
    /// purchased item is then equipped if Equippable, or else selected if Selectable. The handler
    /// first detaches from MissionMonthDayManager.Instance.CallBackEvent, so a subscription made
    /// there runs once. The opening log reads item, so item must be set before any call.
    /// </summary>
    void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {
        Debug.Log("关闭钻石不足:" + item.GetPrice() + "/" + GameDataBase<GameData>.Instance.PlayerSoftCash);
        MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
        //用户确认购买
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {

            //先购买 钻石数量 再购买 物品
            bool isBuy = false;

            int price = Shop.Instance.GetItemPrice(item) - GameDataBase<GameData>.Instance.PlayerSoftCash;
            Debug.Log("需购买：：" + price);

            ItemInfo[] timeP = Shop.Instance.GetItemsByType("coins");
            if (price > 0 && price <= 6000)
            {
                Debug.Log("弹出商城 ：" + timeP[0].Id);
                MM.onEvent("2", "pushshop" + 20, string.Empty, string.Empty, string.Empty);

                if (Shop.Instance.Purchase(timeP[0].Id)) { isBuy = true; };
            }
            else if (price <= 15000)
            {
                Debug.Log("弹出商城 ：" + timeP[1].Id);
                MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);

                if (Shop.Instance.Purchase(timeP[1].Id)) { isBuy = true; };
            }
            else if (price <= 38000)
            {
                Debug.Log("弹出商城 ：" + timeP[2].Id);
                MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);

                if (Shop.Instance.Purchase(timeP[2].Id)) { isBuy = true; };
            }
            else if (price <= 158000)
            {
                Debug.Log("弹出商城 ：" + timeP[3].Id);
                MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);

                if (Shop.Instance.Purchase(timeP[3].Id)) { isBuy = true; };
            }
            else
            {
                Debug.Log("弹出商城 ：" + timeP[3].Id);
                MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);

                if (Shop.Instance.Purchase(timeP[3].Id)) { isBuy = true; };
            }

            if (isBuy)
            {
                if (Shop.Instance.Purchase(item.Id))
                {
                    //可装备包含购买物品
                    if (item.Equippable && item.Purchased)
                    {
                        //获取价格
                        int pirce = 0;
                        Shop.Instance.Equip(item);

                        if (item.HardCash)
                            pirce = Shop.Instance.GetItemPrice(item) * 500;
                        else
                            pirce = Shop.Instance.GetItemPrice(item);

                        Debuger.Log("购买成功22222222222物品id:" + item.Id + "         物品价格：" + pirce);
                        MM.onEvent("3", string.Empty + item.Id, string.Empty + pirce, string.Empty, string.Empty);
                    }
                        //可装备包含选择物品
                    else if (item.Selectable && item.Purchased)
                    {
                        Shop.Instance.Select(item);
                    }
                }
            }
        }
    }

}
