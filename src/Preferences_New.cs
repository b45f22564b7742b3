/*
 * Runs a character-selection screen. It builds a wrap-around list of characters from the shop and
 * shows the selected one with its neighbours, bonuses, skill icons and price, along with icons for
 * the equipped gear. OnEnable calls InitID to rebuild the list and select the shop's current
 * character. Button releases and swipes then move the selection through MoveAvatarPage, which
 * equips each owned or free character it lands on. Start_Game either spends stamina and loads the
 * game or opens a gift or purchase popup, whose callbacks buy through Shop and end in OnPurchase;
 * AvatarNow, currentID and buyItem are the state these handlers share.
 */
using UnityEngine;
using System.Collections.Generic;

public class Preferences_New : MonoBehaviour {
    public GUI3DObject AvatarIcon;
    /// <summary>
    /// The character on display. Start_Game, the purchase callbacks and RefreshButton all act on
    /// it, so InitID or OnEnable must set it before any of them run.
    /// </summary>
    public ItemInfo AvatarNow;
    public GUI3DText AvatarName;
    public GUI3DText AvatarDescribe;
    public GUI3DText AvatarPrice;
    public GUI3DText AvatarSkill1;
    public GUI3DText AvatarSkill2;
    public GUI3DObject AvatarIconLast;
    /// <summary>
    /// Neighbour one step back in the wrap-around list; for index 0 it is the last entry.
    /// </summary>
    ItemInfo AvatarLast;
    public GUI3DObject AvatarIconNext;
    /// <summary>
    /// Neighbour one step forward; for the last index it wraps to entry 0.
    /// </summary>
    ItemInfo AvatarNext;
    public GUI3DObject SnowboardIcon;
    public GUI3DObject HatIcon;
    public GUI3DObject ScarfIcon;
    public GUI3DObject SnowballIcon;
    public GUI3DObject SnowmobileIcon;
    public GUI3DObject JetpackIcon;
    public GUI3DText skill_1;
    public GUI3DText skill_2;
    public GUI3DText skill_3;
    public GUI3DObject skillIcon_1;
    public GUI3DObject skillIcon_2;
    public GUI3DObject skillIcon_3;
    public GUI3DObject skillIcon_4;
    public GUI3DObject skillIcon_5;
    public GUI3DText Properties;
    public GUI3DButton btn_right;
    public GUI3DButton btn_left;
    public GUI3DButton Buy_Button;
    public GUI3DButton SkillUp_Button;
    public GUI3DButton start_game;
    /// <summary>
    /// Moved along x between -170 and 170 in proportion to currentID over the last index of
    /// itemList.
    /// </summary>
    public Transform Slider;

    /// <summary>
    /// Index of AvatarNow in itemList; it stays -1 until InitID finds the shop's current character
    /// in the list.
    /// </summary>
    private int currentID = -1;

    /// <summary>
    /// 人物列表
    /// </summary>
    List<ItemInfo> itemList = new List<ItemInfo>();

    /// <summary>
    /// OnEnable shows this in Normal mode and hides it in VersusSinglePlayer mode.
    /// </summary>
    public GameObject Stamina;

    /// <summary>
    /// Gift pack chosen when a gift popup opens in OnRelease; Avatarcallback buys it if the player
    /// confirms.
    /// </summary>
    ItemInfo buyItem;
    /// <summary>
    /// Static, so the counts survive re-enabling and new instances of this screen while the app
    /// runs. Each one counts Start_Game presses on one unowned SDK character, and its parity picks
    /// which gift popup to show.
    /// </summary>
    static int PressNo1;
    static int PressNo2;


    /// <summary>
    /// The button handlers are attached once here and never detached. The swipe handlers are
    /// instead added in OnEnable and removed in OnDisable.
    /// </summary>
    private void Awake()
    {
        btn_right.ReleaseEvent += OnRelease;
        btn_left.ReleaseEvent += OnRelease;
        Buy_Button.ReleaseEvent += BuyAvatar;
        start_game.ReleaseEvent += OnRelease;
    }
    //选中职业向右
    void RightEvent()
    {
        // Swipes are ignored while any popup is open, so the selection stays put under a purchase
        // or warning dialog.
        if (GUI3DPopupManager.Instance.CurrentPopup == null)
        {
            Debug.Log("选角色  向右滑动");
            MoveAvatarPage(-1);
        }
    }
    //选中职业向左
    void LeftEvent()
    {
        if (GUI3DPopupManager.Instance.CurrentPopup == null)
        {
            Debug.Log("选角色  向左滑动");
            MoveAvatarPage(1);
        }
    }
    public static int selectLevel = -1;
    /// <summary>
    /// Dispatches on the released button's GameObject name, so a button renamed in the scene no
    /// longer matches its branch.
    /// </summary>
    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        switch (evt.Target.name)
        {
            case "Btn_Left":
                MoveAvatarPage(-1);
                break;
            case "Btn_Right":
                MoveAvatarPage(1);
                break;
            case "Start_Game":
                // A character is usable when it is owned or free; only then does the start path
                // run.
                if (AvatarNow.Purchased || AvatarNow.GetPrice() == 0)
                {
                    if (LevelStartPreferences.GameMode == GameMode.Normal)
                    {
                        // With endless stamina the game loads without reading or spending
                        // PlayerStrength. Otherwise each start spends one point, and at zero
                        // points the stamina warning opens, with its confirm handled by Call.
                        if (!GameDataBase<GameData>.Instance.EndlessStrength)
                        {
                            if (GameDataBase<GameData>.Instance.PlayerStrength > 0)
                            {
                                GameDataBase<GameData>.Instance.PlayerStrength -= 1;

                                GUI3DManager.Instance.ExecuteTransition("LoadInGame");
                            }
                            else
                            {
                                GUI3DPopupManager.Instance.ShowPopup("StrengthWarn", "您的体力不足了,现在就前往体力供给站!", Call);
                            }
                        }
                        else
                        {
                            GUI3DManager.Instance.ExecuteTransition("LoadInGame");
                        }
                    }
                    else
                    {
                        // Outside Normal mode no stamina is spent. Instead of executing a
                        // transition here, the button's own transition name is set to GoNext, and
                        // OnEnable resets it to empty each time the screen opens.
                        start_game.ExcuteTransition = "GoNext";
                    }
                }
                else
                {
                    // SDKBuy characters get a gift-pack popup chosen by character id. Other
                    // unowned characters get a warning popup whose confirm goes to StartGameCall.
                    if (AvatarNow.SDKBuy)
                    {
                        Debug.Log("PressNo..........." + PressNo1 + "++++++++" + PressNo2);

                        // Only ids 20, 19, 11 and 10 have a popup; any other id shows nothing and
                        // leaves buyItem unchanged.
                        switch (AvatarNow.Id)
                        {
                            case 20:
                                // The offer alternates with each press. The first press makes
                                // PressNo1 equal 1 (odd), which shows Gift_Chaozhi1 with item
                                // 9109; the second makes it 2 (even), which shows Gift_juesexueren
                                // with item 9115.
                                PressNo1++;
                                if (PressNo1 % 2 == 0)
                                {
                                    GUI3DPopupManager.Instance.ShowPopup("Gift_juesexueren", Avatarcallback);
                                    buyItem = Shop.Instance.GetItem(9115);
                                    Debug.Log("推送雪人礼包");
                                }
                                else
                                {
                                    GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1", Avatarcallback);
                                    buyItem = Shop.Instance.GetItem(9109);
                                    Debug.Log("推送雪人礼包");
                                }
                                break;
                            case 19:
                                // Same alternation as id 20, with its own counter PressNo2 and
                                // items 9110 and 9116.
                                PressNo2++;
                                if (PressNo2 % 2 == 0)
                                {
                                    GUI3DPopupManager.Instance.ShowPopup("Gift_jueseChiyan", Avatarcallback);
                                    buyItem = Shop.Instance.GetItem(9116);
                                    Debug.Log("推送恶魔礼包");
                                }
                                else
                                {
                                    GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2", Avatarcallback);
                                    buyItem = Shop.Instance.GetItem(9110);
                                    Debug.Log("推送恶魔礼包");
                                }
                                break;
                            case 11:
                                GUI3DPopupManager.Instance.ShowPopup("Gift_jueseTanxianjia", Avatarcallback);
                                buyItem = Shop.Instance.GetItem(9117);
                                Debug.Log("推送探险家礼包");
                                break;
                            case 10:
                                GUI3DPopupManager.Instance.ShowPopup("Gift_jueseYisheng", Avatarcallback);
                                buyItem = Shop.Instance.GetItem(9118);
                                Debug.Log("推送医生礼包");
                                break;
                        }
                    }
                    else
                    {
                        GUI3DPopupManager.Instance.ShowPopup("NormalWarn", "请购买当前角色后再继续游戏!", StartGameCall);
                    }



                }
                break;
        }
    }

    //开始游戏的回调
    void StartGameCall(GUI3DPopupManager.PopupResult result)
    {
        // Acts only on the popup's first button. If the character costs more than the player's
        // soft cash, it picks a coin pack for the shortfall and asks again through callbackShop;
        // otherwise it buys the character directly, and OnPurchase continues the start flow.
        if (result == GUI3DPopupManager.PopupResult.Button_1)
        {
            if (AvatarNow.GetPrice() > GameDataBase<GameData>.Instance.PlayerSoftCash)
            {
                // The shortfall between the shop price and current soft cash. For example, a price
                // of 10000 with 3000 coins gives 7000, which falls in the second bracket and
                // offers numberShopArray[1].
                int price = Shop.Instance.GetItemPrice(AvatarNow) - GameDataBase<GameData>.Instance.PlayerSoftCash;

                // Indexes 0 to 3 of the coins items are used for the four brackets below, so at
                // least four must exist; index 3 covers any shortfall above 38000.
                ItemInfo[] numberShopArray = Shop.Instance.GetItemsByType("coins");

                string name11 = "null";
                string cost11 = "null";

                if (price > 0 && price <= 6000)
                {
                    name11 = numberShopArray[0].Name;
                    cost11 = numberShopArray[0].Description;

                }
                else if (price <= 15000)
                {
                    name11 = numberShopArray[1].Name;
                    cost11 = numberShopArray[1].Description;

                }
                else if (price <= 38000)
                {
                    name11 = numberShopArray[2].Name;
                    cost11 = numberShopArray[2].Description;

                }
                else
                {
                    name11 = numberShopArray[3].Name;
                    cost11 = numberShopArray[3].Description;

                }

                // MM.GetEnoughMoneyType picks between a prompt naming the exact pack and cost and
                // a generic top-up prompt. callbackShop checks the same flag to choose the
                // matching follow-up.
                if (MM.GetEnoughMoneyType())
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足,是否花费 " + cost11 + "元 购买" + name11 + "？", callbackShop);
                }
                else
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足,是否现在充值？", callbackShop);
                }
            }
            else
            {
                Shop.Instance.Purchase(AvatarNow.Id, OnPurchase);
            }        
        }
    }

    void callbackShop(GUI3DPopupManager.PopupResult result)
    {
        // When the flag is set, the answer goes to OnCloseNotEnoughMoney, which buys the pack and
        // then the character. Otherwise the confirm button only transitions to GoShop.
        if (MM.GetEnoughMoneyType())
        {
            OnCloseNotEnoughMoney(result);
        }
        else
        {
            if (result == GUI3DPopupManager.PopupResult.Button_1)
            {
                GUI3DManager.Instance.ExecuteTransition("GoShop");
            }
        }
    }

    /// <summary>
    /// Buys the coin pack sized to the shortfall and, if that reports success, buys AvatarNow and
    /// then equips or selects it. It uses the synchronous bool form of Shop.Purchase rather than
    /// the OnPurchase callback.
    /// </summary>
    void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {
        Debug.Log("关闭钻石不足" + AvatarNow.GetPrice() + "/" + GameDataBase<GameData>.Instance.PlayerSoftCash);
        // AvatarNow is read once here, so every later step acts on the same item.
        ItemInfo theItem = AvatarNow;
        // Removes itself from MissionMonthDayManager.CallBackEvent, so each subscription made
        // there fires it at most once.
        MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
        if (result == GUI3DPopupManager.PopupResult.Button_1)
        {
            bool b = false;
            int price = Shop.Instance.GetItemPrice(theItem) - GameDataBase<GameData>.Instance.PlayerSoftCash;
            Debug.Log("需购买：：" + price);
            ItemInfo[] numberArray = Shop.Instance.GetItemsByType("coins");

            // Same brackets as StartGameCall. Only the first test requires price > 0, so a
            // shortfall of zero or less takes the index-1 branch.
            if (price > 0 && price <= 6000)
            {

                Debuger.Log("弹出商城 ：" + numberArray[0].Id);
                // The event name is built by concatenation, so this sends pushshop20; the other
                // three brackets send pushshop288.
                MM.onEvent("2", "pushshop" + 20, "", "", "");


                if (Shop.Instance.Purchase(numberArray[0].Id))
                {
                    b = true;
                }
            }
            else if (price <= 15000)
            {

                Debuger.Log("弹出商城 ：" + numberArray[1].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");

                if (Shop.Instance.Purchase(numberArray[1].Id))
                {
                    b = true;
                }
            }
            else if (price <= 38000)
            {

                Debuger.Log("弹出商城 ：" + numberArray[2].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");

                if (Shop.Instance.Purchase(numberArray[2].Id))
                {
                    b = true;
                }
            }
            else
            {

                Debuger.Log("弹出商城 ：" + numberArray[3].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");

                if (Shop.Instance.Purchase(numberArray[3].Id))
                {
                    b = true;
                }
            }

            // The character is bought only after the coin pack purchase returned true.
            if (b)
            {
                if (Shop.Instance.Purchase(theItem.Id))
                {
                    if (theItem.Equippable && theItem.Purchased)
                    {
                        Shop.Instance.Equip(theItem);

                        int price1;

                        // For HardCash items the reported price is the shop price times 500;
                        // otherwise the shop price is reported unchanged.
                        if (theItem.HardCash)
                        {
                            price1 = Shop.Instance.GetItemPrice(theItem) * 500;
                        }
                        else
                        {
                            price1 = Shop.Instance.GetItemPrice(theItem);
                        }



                        Debuger.Log("购买成功22222222222物品id:" + theItem.Id + "         物品价格：" + price1);
                        // Reports the purchase as event 3, with the item id and that price as
                        // strings.
                        MM.onEvent("3", "" + theItem.Id, "" + price1, "", "");

                    }
                    else if (theItem.Selectable && theItem.Purchased)
                    {
                        Shop.Instance.Select(theItem);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Buys buyItem, the gift pack picked in OnRelease, when the first button is pressed;
    /// OnPurchase then continues toward starting the game.
    /// </summary>
    void Avatarcallback(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Button_1)
        {

            Shop.Instance.Purchase(buyItem.Id, OnPurchase);
        }
    }

    /// <summary>
    /// Shared completion for the callback-based purchases. On Ok it swaps to the skill-up button
    /// and equips AvatarNow only if the shop now reports it owned. Even when the bought item was a
    /// gift pack that leaves the character unowned, it still goes on to the start checks below.
    /// </summary>
    private void OnPurchase(Shop.PurchaseResult res, string error)
    {
        Debug.Log(res + "+++++++++++++++++++++");
        if (res == Shop.PurchaseResult.Ok)
        {
            if (Shop.Instance.HasPurchasedItem(AvatarNow.Id))
            {
                this.Buy_Button.gameObject.SetActive(false);
                this.SkillUp_Button.gameObject.SetActive(true);
                Shop.Instance.Equip(AvatarNow.Id);


            }
            Debug.Log("Goumaichenggong9999999999999999999999999999999");



            // Repeats the Start_Game stamina rules, except that outside Normal mode it executes
            // the GoNext transition immediately.
            if (LevelStartPreferences.GameMode == GameMode.Normal)
            {
                if (!GameDataBase<GameData>.Instance.EndlessStrength)
                {
                    if (GameDataBase<GameData>.Instance.PlayerStrength > 0)
                    {
                        GameDataBase<GameData>.Instance.PlayerStrength -= 1;

                        GUI3DManager.Instance.ExecuteTransition("LoadInGame");
                    }
                    else
                    {
                        GUI3DPopupManager.Instance.ShowPopup("StrengthWarn", "您的体力不足了,现在就前往体力供给站!", Call);
                    }
                }
                else
                {
                    GUI3DManager.Instance.ExecuteTransition("LoadInGame");
                }

            }
            else
            {
                GUI3DManager.Instance.ExecuteTransition("GoNext");
            }


        }
        else
        {
            // Any result other than Ok is only logged, and the screen stays as it is.
            Debug.Log("Goumaichenggong4444444444444444444444444444444444");
        }
    }



    void callbackConfirm(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Button_1)
        {
            Shop.Instance.Purchase(buyItem.Id, OnPurchase);

        }
    }


    /// <summary>
    /// Confirming the stamina warning passes a new, empty release event to
    /// StaminaManager.OnRelease.
    /// </summary>
    void Call(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Button_1)
        {
            StaminaManager.OnRelease(new GUI3DOnReleaseEvent());
        }
    }

    /// <summary>
    /// Buys nothing itself. It subscribes RefreshButton to the shop's PurchaseRefresh so the
    /// buttons update on the next refresh; each press adds one subscription and each refresh
    /// removes one.
    /// </summary>
    void BuyAvatar(GUI3DOnReleaseEvent evt)
    {
        Debuger.Log("点击购买");

        Shop.Instance.PurchaseRefresh += RefreshButton;
    }
    /// <summary>
    /// Shows Buy for an unowned paid character; otherwise it shows SkillUp and equips the
    /// character, the same rule MoveAvatarPage and InitID use.
    /// </summary>
    public void RefreshButton()
    {
        Debug.Log("刷新按钮");
        Shop.Instance.PurchaseRefresh -= RefreshButton;
        if (Buy_Button != null)
        {
            if (!AvatarNow.Purchased && AvatarNow.GetPrice() != 0)
            {

                this.Buy_Button.gameObject.SetActive(true);
                this.SkillUp_Button.gameObject.SetActive(false);
            }
            else
            {
                this.Buy_Button.gameObject.SetActive(false);
                this.SkillUp_Button.gameObject.SetActive(true);
                Shop.Instance.Equip(AvatarNow.Id);

            }
        }
    }
    /// <summary>
    /// Maps English item keys to Chinese display labels; any key not listed returns an empty
    /// string.
    /// </summary>
    string ConvertLanguage(string content)
    {
        string text = string.Empty;

        switch (content)
        {
            case "Shield":
                text = "护盾";
                break;
            case "Snowmobile":
                text = "滑雪车";
                break;
            case "FallSave":
                text = "深渊救援";
                break;
            case "Magnet":
                text = "磁铁";
                break;
            case "Snowball":
                text = "雪球";
                break;
            case "Clover":
                text = "幸运四叶草";
                break;
            case "Jetpack":
                text = "飞行推进器";
                break;
            case "Bird":
                text = "鸟";
                break;
        }
        return text;
    }
    /// <summary>
    /// Steps the selection by num with wrap-around and redraws the panel for the new AvatarNow,
    /// equipping it when it is owned or free. itemList must be non-empty, and the step starts from
    /// the currentID that InitID set.
    /// </summary>
    void MoveAvatarPage(int num)
    {
        int SelectID = this.currentID + num;
        // Wraps below zero: with 5 items and currentID 0, num -1 gives -1 and then 4. The upper
        // check subtracts once, which covers steps of ±1; index 4 plus 1 gives 5, then 0.
        while (SelectID < 0)
        {
            SelectID += this.itemList.Count;
        }
        if (SelectID >= this.itemList.Count)
        {
            SelectID -= this.itemList.Count;
        }
        this.currentID = SelectID;
        // Maps the index to x in [-170, 170]. With 5 items, index 2 gives 2/4 = 0.5, so x = 0.
        this.Slider.localPosition = new Vector3(Mathf.Lerp(-170, 170, currentID / (itemList.Count - 1f)), 0, -1f);

        AvatarNow = itemList[SelectID];

        // The bonus fractions are multiplied by 100 to show as percentages.
        AvatarSkill1.Text = "得分 +" + AvatarNow.AddScore_percent * 100 + "%";
        AvatarSkill2.Text = "金币 +" + AvatarNow.AddCoin_percent * 100 + "%";



        // Each of the five skill slots is shown only when its picture name is set; otherwise the
        // icon's parent object is hidden.
        if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName1))
        {
            skillIcon_1.transform.parent.gameObject.SetActive(true);
            skillIcon_1.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName1);

        }
        else
        {
            skillIcon_1.transform.parent.gameObject.SetActive(false);

        }
        if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName2))
        {
            skillIcon_2.transform.parent.gameObject.SetActive(true);
            skillIcon_2.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName2);

        }
        else
        {
            skillIcon_2.transform.parent.gameObject.SetActive(false);

        }
        if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName3))
        {
            skillIcon_3.transform.parent.gameObject.SetActive(true);
            skillIcon_3.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName3);

        }
        else
        {
            skillIcon_3.transform.parent.gameObject.SetActive(false);

        }
        if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName4))
        {
            skillIcon_4.transform.parent.gameObject.SetActive(true);
            skillIcon_4.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName4);

        }
        else
        {
            skillIcon_4.transform.parent.gameObject.SetActive(false);

        }
        if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName5))
        {
            skillIcon_5.transform.parent.gameObject.SetActive(true);
            skillIcon_5.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName5);

        }
        else
        {
            skillIcon_5.transform.parent.gameObject.SetActive(false);

        }

        // Neighbours wrap at both ends, so with one item AvatarLast and AvatarNext are both that
        // item.
        if (SelectID != 0)
        {
            AvatarLast = itemList[SelectID - 1];
        }
        else
        {
            AvatarLast = itemList[this.itemList.Count - 1];

        }
        if (SelectID != this.itemList.Count - 1)
        {
            AvatarNext = itemList[SelectID + 1];
        }
        else
        {
            AvatarNext = itemList[0];
        }

        // The icons load after the neighbours are resolved, so the side previews match the new
        // selection.
        LoadIcon(AvatarNow, AvatarIcon);

        LoadIcon(AvatarLast, AvatarIconLast);
        LoadIcon(AvatarNext, AvatarIconNext);
        LoadIcon(Shop.Instance.GetCurrentSnowboard(), SnowboardIcon);

        AvatarName.Text = AvatarNow.Name;

        // An unowned paid character shows Buy; an owned or free one shows SkillUp and is equipped
        // right away.
        if (!AvatarNow.Purchased && AvatarNow.GetPrice() != 0)
        {

            this.Buy_Button.gameObject.SetActive(true);
            this.SkillUp_Button.gameObject.SetActive(false);
        }
        else
        {
            this.Buy_Button.gameObject.SetActive(false);
            this.SkillUp_Button.gameObject.SetActive(true);
            Shop.Instance.Equip(AvatarNow.Id);

        }


        // SDKBuy characters get a currency price text, a hidden price object and the buy button's
        // inner child at y 0. Other characters show the plain price, rebuild its mesh and move the
        // child to y 15.2.
        if (AvatarNow.SDKBuy)
        {
            //电信sim卡特殊处理
            AvatarPrice.Text = AvatarNow.GetPrice() + " 元";

            // When both conditions hold, the displayed price is capped at 20: a price of 30 shows
            // 20, and a price of 15 shows 15.
            if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
            {
                if (AvatarNow.GetPrice() <= 20)
                {
                    AvatarPrice.Text = AvatarNow.GetPrice() + " 元";
                }
                else
                {
                    AvatarPrice.Text = "20 元";
                }

            }




            AvatarPrice.transform.parent.GetComponent<GUI3DObject>().DestroyMesh();
            Buy_Button.transform.FindChild("Buy_Button").localPosition = new Vector3(0, 0, -1f);
            AvatarPrice.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            Buy_Button.transform.FindChild("Buy_Button").localPosition = new Vector3(0, 15.2f, -1f);
            AvatarPrice.transform.parent.gameObject.SetActive(true);
            AvatarPrice.Text = "" + AvatarNow.GetPrice();
            AvatarPrice.transform.parent.GetComponent<GUI3DObject>().CreateMesh();
        }


        AvatarDescribe.Text = AvatarNow.Description;

    }
    /// <summary>
    /// Rebuilds itemList from the shop's Character items and selects the shop's current character
    /// in it.
    /// </summary>
    void InitID()
    {
        ItemInfo[] items3 = Shop.Instance.GetItemsByType("Character");
        itemList.Clear();

        for (int i = 0; i < items3.Length; i++)
        {
            ItemInfo item = items3[i];

            // Characters marked HiddenItem, IsTegraItem, one-time market items and HardCash
            // characters are all left out of the list.
            if (item.HiddenItem || item.IsTegraItem)
            {
                continue;
            }

            if (item is MarketItemInfo && (item as MarketItemInfo).OneTime)
            {
                continue;
            }
            if (!item.HardCash)
            {
                itemList.Add(item);
            }
        }

        //排列顺序
        List<ItemInfo> buyTrue = new List<ItemInfo>();
        // Stable partition that puts owned or free characters first and the rest after, each group
        // keeping the shop's order. For example, shop order A (owned), B (paid), C (free) becomes
        // A, C, B.
        List<ItemInfo> buyFalse = new List<ItemInfo>();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].GetPrice() == 0 || itemList[i].Purchased)
            {
                buyTrue.Add(itemList[i]);
            }
            else
            {
                buyFalse.Add(itemList[i]);
            }
        }
        itemList.Clear();
        for (int i = 0; i < buyTrue.Count; i++)
        {
            itemList.Add(buyTrue[i]);
        }
        for (int i = 0; i < buyFalse.Count; i++)
        {
            itemList.Add(buyFalse[i]);
        }

        // If the current character is not in the filtered list, currentID, AvatarNow and the
        // neighbours keep their earlier values, and OnEnable then sets AvatarNow to the current
        // character.
        for (int i = 0; i < itemList.Count; i++)
        {

            if (Shop.Instance.GetCurrentCharacter().Id == itemList[i].Id)
            {
                // Repeats MoveAvatarPage's panel update for this index, apart from name, price,
                // description and icons, which OnEnable sets afterwards.
                currentID = i;
                this.Slider.localPosition = new Vector3(Mathf.Lerp(-170, 170, i / (itemList.Count - 1f)), 0, -1f);
                AvatarNow = itemList[i];

                AvatarSkill1.Text = "得分 +" + AvatarNow.AddScore_percent * 100 + "%";
                AvatarSkill2.Text = "金币 +" + AvatarNow.AddCoin_percent * 100 + "%";


                if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName1))
                {
                    skillIcon_1.transform.parent.gameObject.SetActive(true);
                    skillIcon_1.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName1);

                }
                else
                {
                    skillIcon_1.transform.parent.gameObject.SetActive(false);

                }
                if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName2))
                {
                    skillIcon_2.transform.parent.gameObject.SetActive(true);
                    skillIcon_2.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName2);

                }
                else
                {
                    skillIcon_2.transform.parent.gameObject.SetActive(false);

                }
                if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName3))
                {
                    skillIcon_3.transform.parent.gameObject.SetActive(true);
                    skillIcon_3.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName3);

                }
                else
                {
                    skillIcon_3.transform.parent.gameObject.SetActive(false);

                }
                if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName4))
                {
                    skillIcon_4.transform.parent.gameObject.SetActive(true);
                    skillIcon_4.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName4);

                }
                else
                {
                    skillIcon_4.transform.parent.gameObject.SetActive(false);

                }
                if (!string.IsNullOrEmpty(AvatarNow.SkillPictureName5))
                {
                    skillIcon_5.transform.parent.gameObject.SetActive(true);
                    skillIcon_5.RefreshMaterial(AvatarNow.SkillPictureGroup, AvatarNow.SkillPictureName5);

                }
                else
                {
                    skillIcon_5.transform.parent.gameObject.SetActive(false);

                }

                if (!AvatarNow.Purchased && AvatarNow.GetPrice() != 0)
                {

                    this.Buy_Button.gameObject.SetActive(true);
                    this.SkillUp_Button.gameObject.SetActive(false);
                }
                else
                {
                    this.Buy_Button.gameObject.SetActive(false);
                    this.SkillUp_Button.gameObject.SetActive(true);
                    Shop.Instance.Equip(AvatarNow.Id);

                }
                if (i != 0)
                {
                    AvatarLast = itemList[i - 1];
                }
                else
                {
                    AvatarLast = itemList[this.itemList.Count - 1];

                }
                if (i != this.itemList.Count - 1)
                {
                    AvatarNext = itemList[i + 1];
                }
                else
                {
                    AvatarNext = itemList[0];
                }


            }
        }



        Debuger.Log("初始化  " + currentID);
    }

    /// <summary>
    /// Does nothing when either argument is null. It resets the object size, looks up the HD and
    /// low-resolution skin types for the item, loads the HD material, applies the low-resolution
    /// skin type and refreshes the UVs.
    /// </summary>
    private void LoadIcon(ItemInfo gear, GUI3DObject icon)
    {
        if (gear != null && icon != null)
        {
            icon.ObjectSize = new Vector2(0, 0);
            GUI3DSkinType skinType_360P = GUI3DGlobalParameters.Instance.GetSkinType(gear.HdPictureGroup, gear.HdPictureName);
            GUI3DSkinType skinType_120P = GUI3DGlobalParameters.Instance.GetSkinType(gear.PictureGroup, gear.PictureName);
            GUI3DGlobalParameters.Instance.LoadHDMaterial(skinType_360P, skinType_120P, false);
            icon.RefreshMaterial(skinType_120P);
            icon.RefreshUV();
        }
    }

    /// <summary>
    /// Same steps as LoadIcon, but it takes explicit group and name strings for empty slots and
    /// applies the HD skin type.
    /// </summary>
    private void LoadIconMissing(GUI3DObject icon, string hdPicGroup, string hdPicName, string picGroup, string picName)
    {
        if (icon != null)
        {
            icon.ObjectSize = new Vector2(0, 0);
            GUI3DSkinType skinType_360P = GUI3DGlobalParameters.Instance.GetSkinType(hdPicGroup, hdPicName);
            GUI3DSkinType skinType_120P = GUI3DGlobalParameters.Instance.GetSkinType(picGroup, picName);
            GUI3DGlobalParameters.Instance.LoadHDMaterial(skinType_360P, skinType_120P, false);
            icon.RefreshMaterial(skinType_360P);
            icon.RefreshUV();
        }
    }

    /// <summary>
    /// Each time the screen opens, it subscribes the swipe handlers, clears the start button's
    /// transition and sets stamina visibility by mode. It then rebuilds the list through InitID and
    /// draws the selected character and each gear slot.
    /// </summary>
    void OnEnable()
    {
        TouchControl.SlideLeftEvent += LeftEvent;
        TouchControl.SlideRightEvent += RightEvent;

        start_game.ExcuteTransition = string.Empty;

        Debug.Log("游戏模式：" + LevelStartPreferences.GameMode);

        if (LevelStartPreferences.GameMode == GameMode.Normal)
        {
            start_game.ExcuteTransition = string.Empty;
            Stamina.SetActive(true);
        }
        else if (LevelStartPreferences.GameMode == GameMode.VersusSinglePlayer)
        {


            Stamina.SetActive(false);

        }


        Debuger.Log(currentID + "  ######  " + Shop.Instance.GetCurrentCharacter().Id);



        InitID();

        // InitID has to run first because it sets AvatarLast and AvatarNext; LoadIcon skips them
        // while they are still null.
        LoadIcon(Shop.Instance.GetCurrentCharacter(), AvatarIcon);

        LoadIcon(AvatarLast, AvatarIconLast);
        LoadIcon(AvatarNext, AvatarIconNext);
        LoadIcon(Shop.Instance.GetCurrentSnowboard(), SnowboardIcon);

        // Name and description come from the shop's current character, and the price from
        // AvatarNow, which is set to that character when InitID did not find it in the list.
        ItemInfo p = Shop.Instance.GetCurrentCharacter();
        AvatarName.Text = p.Name;
        if (AvatarNow == null || AvatarNow.Id != p.Id)
        {
            AvatarNow = p;
        }

        // Unlike MoveAvatarPage, this sets only the price text and mesh; it neither moves the buy
        // button's child nor hides the price object.
        if (AvatarNow.SDKBuy)
        {
            AvatarPrice.Text = AvatarNow.GetPrice() + " 元";
            AvatarPrice.transform.parent.GetComponent<GUI3DObject>().DestroyMesh();
        }
        else
        {
            AvatarPrice.Text = "" + AvatarNow.GetPrice();
            AvatarPrice.transform.parent.GetComponent<GUI3DObject>().CreateMesh();
        }

        AvatarDescribe.Text = p.Description;

        // Each gear slot shows the equipped item or, when none is equipped, an empty-slot skin
        // from the constants below.
        GearInfo hat = Shop.Instance.GetCurrentHat();
        if (hat != null)
        {
            LoadIcon(hat, HatIcon);
        }
        else
        {
            LoadIconMissing(HatIcon, HDEmptyHatSkinGroup, HDEmptyHatSkinName, EmptyHatSkinGroup, EmptyHatSkinName);
        }

        GearInfo scarf = Shop.Instance.GetCurrentScarf();
        if (scarf != null)
        {
            LoadIcon(scarf, ScarfIcon);
        }
        else
        {
            LoadIconMissing(ScarfIcon, HDEmptyScarfSkinGroup, HDEmptyScarfSkinName, EmptyScarfSkinGroup, EmptyScarfSkinName);
        }

        GearInfo snowboard = Shop.Instance.GetCurrentSnowboard();
        if (snowboard != null)
        {
            LoadIcon(snowboard, SnowboardIcon);
        }
        else
        {
            LoadIconMissing(SnowboardIcon, HDEmptyScarfSkinGroup, HDEmptyScarfSkinName, EmptyScarfSkinGroup, EmptyScarfSkinName);
        }

        GearInfo snowmobile = Shop.Instance.GetCurrentSnowmobile();
        if (snowmobile != null)
        {
            LoadIcon(snowmobile, SnowmobileIcon);
        }
        else
        {
            LoadIconMissing(SnowmobileIcon, HDEmptyScarfSkinGroup, HDEmptyScarfSkinName, EmptyScarfSkinGroup, EmptyScarfSkinName);
        }

        GearInfo snowball = Shop.Instance.GetCurrentSnowball();
        if (snowball != null)
        {
            Debug.Log(snowball.Name + "   " + snowball.PictureGroup + " " + snowball.PictureName);

            LoadIcon(snowball, SnowballIcon);


        }
        else
        {
            LoadIconMissing(SnowballIcon, HDEmptyScarfSkinGroup, HDEmptyScarfSkinName, EmptyScarfSkinGroup, EmptyScarfSkinName);

        }

        GearInfo jetpack = Shop.Instance.GetCurrentJetpack();
        if (jetpack != null)
        {
            LoadIcon(jetpack, JetpackIcon);
        }
        else
        {
            LoadIconMissing(JetpackIcon, HDEmptyScarfSkinGroup, HDEmptyScarfSkinName, EmptyScarfSkinGroup, EmptyScarfSkinName);
        }
    }

    /// <summary>
    /// Skin group and name pairs for empty gear slots, passed as they are to GetSkinType by
    /// LoadIconMissing.
    /// </summary>
    private const string HDEmptyScarfSkinGroup = "ScarfsHDIcons";
    private const string EmptyScarfSkinGroup = "Scarfs";
    private const string EmptyScarfSkinName = "NoScarfs";
    private const string HDEmptyScarfSkinName = "NoScarf";

    private const string HDEmptyHatSkinGroup = "HatsHDIcons";
    private const string EmptyHatSkinGroup = "Hats";
    private const string HDEmptyHatSkinName = "Nohats";
    private const string EmptyHatSkinName = "NoHats";


    /// <summary>
    /// Detaches the swipe handlers added in OnEnable so they don't stack on the next enable. For
    /// the scarf, hat, snowboard and avatar icons, it also clears any volatile texture and resets
    /// the skin to None.
    /// </summary>
    void OnDisable()
    {
        TouchControl.SlideLeftEvent -= LeftEvent;
        TouchControl.SlideRightEvent -= RightEvent;

        if (ScarfIcon != null)
        {
            // The texture is cleared only when the skin is volatile, but the skin type is reset
            // either way.
            GUI3DSkin tempSkin = GUI3DGlobalParameters.Instance.GetSkin(ScarfIcon.Skin);
            if (tempSkin != null && tempSkin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(tempSkin);
            }
            ScarfIcon.Skin = GUI3DSkinType.None;
        }
        if (HatIcon != null)
        {
            GUI3DSkin tempSkin = GUI3DGlobalParameters.Instance.GetSkin(HatIcon.Skin);
            if (tempSkin != null && tempSkin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(tempSkin);
            }
            HatIcon.Skin = GUI3DSkinType.None;
        }
        if (SnowboardIcon != null)
        {
            GUI3DSkin tempSkin = GUI3DGlobalParameters.Instance.GetSkin(SnowboardIcon.Skin);
            if (tempSkin != null && tempSkin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(tempSkin);
            }
            SnowboardIcon.Skin = GUI3DSkinType.None;
        }
        if (AvatarIcon != null)
        {
            GUI3DSkin tempSkin = GUI3DGlobalParameters.Instance.GetSkin(AvatarIcon.Skin);
            if (tempSkin != null && tempSkin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(tempSkin);
            }
            AvatarIcon.Skin = GUI3DSkinType.None;
        }
    }

}
