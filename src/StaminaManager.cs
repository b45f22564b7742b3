/*
 * Shows the player's stamina as digit sprites and a row of pips, adds one point per 30 minutes
 * since a time kept in PlayerPrefs, and runs the popups for buying stamina. OnEnable hooks Refresh
 * to the static aa event and to Shop.PurchaseRefresh, and hooks OnRelease to the button; OnDisable
 * removes all three. Buying runs through static popup callbacks: OnRelease opens StaminaSupply,
 * BuyStaminaBack stores a shop item in the static item field, an optional confirm popup follows,
 * and the purchase ends in CallPurchase, which raises aa so each enabled instance redraws.
 */
using UnityEngine;
using System;
//体力类
public class StaminaManager : MonoBehaviour
{
    /// <summary>
    /// One pip per stamina point: Refresh shows the first PlayerStrength pips and hides the rest,
    /// or shows every pip when stamina is endless.
    /// </summary>
    public GUI3DObject[] tiliAll;//体力Obj

    /// <summary>
    /// Digit sprites, most significant first: stamina 12 draws tiliNum[0] as 1 and tiliNum[1] as 2,
    /// and any sprite past the digit count is hidden.
    /// </summary>
    public GUI3DObject[] tiliNum;//体力数字变化

    //体力剩余
    int stamina;

    public GUI3DInteractiveObject button;

    /// <summary>
    /// Shop item chosen in BuyStaminaBack and read by the later confirm and purchase callbacks; it
    /// is static because those callbacks are static, and it is null until a choice has been made.
    /// </summary>
    static ItemInfo item;

    /// <summary>
    /// Base of the digit skins: Refresh adds the digit to it, so the skins for 0 to 9 must follow
    /// norm_shop_tili_0 in GUI3DSkinType order.
    /// </summary>
    int startSkinId = (int)GUI3DSkinType.norm_shop_tili_0;

    /// <summary>
    /// Static, so one raise reaches every enabled StaminaManager, because each one subscribes
    /// Refresh while enabled.
    /// </summary>
    public static event System.Action aa;
    void OnDisable()
    {
        aa -= Refresh;
        if (button == null)
        {
            button = GetComponent<GUI3DInteractiveObject>();
        }
        if (button != null)
        {
            button.ReleaseEvent -= OnRelease;
        }
        Shop.Instance.PurchaseRefresh -= Refresh;
    }
    void OnEnable()
    { 
        aa += Refresh;
        if (button == null)
        {
            button = GetComponent<GUI3DInteractiveObject>();
        }
        if (button != null)
        {
            button.ReleaseEvent += OnRelease;
        }
        // The time-based top-up runs before Refresh, so the first draw already includes points
        // earned while this object was disabled or the game was closed.
        CheckTimeStamina();
        Refresh();
        Shop.Instance.PurchaseRefresh += Refresh;
    }

    void Refresh()
    {
        Debug.Log(GameDataBase<GameData>.Instance.PlayerStrength+"体力刷新："+GameDataBase<GameData>.Instance.EndlessStrength);
        // With endless stamina, one wider sprite at a fixed position replaces the digits and every
        // pip is shown, whatever PlayerStrength holds.
        if (GameDataBase<GameData>.Instance.EndlessStrength)
        {
            tiliNum[0].ObjectSize = new Vector2(54.0f, 31.5f);
            tiliNum[0].transform.localPosition = new Vector3(108.0f, 0, -5);
            tiliNum[0].RefreshMaterial(GUI3DSkinType.norm_shop_tili_11);
            tiliNum[0].gameObject.SetActive(true);
            tiliNum[1].gameObject.SetActive(false);
            for (int i = 0; i < tiliAll.Length; i++)
            {
                tiliAll[i].gameObject.SetActive(true);
            }
        }
        else
        {
            //显示体力图片
            stamina =GameDataBase<GameData>.Instance.PlayerStrength;
            //将体力数值转换成字符数组
            char[] charArr = stamina.ToString().ToCharArray();
            // The digit count of the decimal text; zero still gives one digit, so 0 is drawn
            // rather than nothing.
            int cin = charArr.Length;

            Debug.Log(cin + "当前体力：" + stamina);

            for (int i = 0; i < tiliNum.Length; i++)
            {
                if (i < cin)
                {
                    int result = (int)
                        char.GetNumericValue(charArr[i]);
                    tiliNum[i].gameObject.SetActive(true);
                    tiliNum[i].RefreshMaterial((GUI3DSkinType)(startSkinId + result));
                }
                else
                {
                    tiliNum[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < tiliAll.Length; i++)
            {
                // Pips past the stamina value are hidden, so stamina 3 with five pips lights the
                // first three.
                if (i < stamina)
                {
                    tiliAll[i].gameObject.SetActive(true);
                }
                else
                {
                    tiliAll[i].gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Adds one point per whole 30 minutes since the saved time and moves that time forward by
    /// exactly the points granted, so leftover minutes count toward the next point. Example: 75
    /// minutes gives 2 points, the saved time moves 60 minutes on, and the remaining 15 carry
    /// forward.
    /// </summary>
    void CheckTimeStamina()
    {
        // On the first run the current time is saved, so this first check grants nothing.
        if (!PlayerPrefs.HasKey("StaminaTime_year"))
        {
            SetLogInTime(DateTime.Now);
        }
        DateTime pointTime = GetLogInTimePre();
        TimeSpan oneTime = DateTime.Now - pointTime;

        Debug.Log(oneTime.TotalMinutes);
        // The cast truncates, so 29 minutes gives 0; a saved time in the future gives a negative
        // span, which is also skipped below.
        int points = (int)(oneTime.TotalMinutes / 30.0f);

        if (points > 0)
        {
            GameDataBase<GameData>.Instance.PlayerStrength += points;
            SetLogInTime(GetLogInTimePre().AddHours(points * 0.5f));
            Debug.Log((DateTime.Now - GetLogInTimePre()).TotalMinutes);
        }
    }
    /// <summary>
    /// 设置体力刷新时间
    /// </summary>
    public static void SetLogInTime(DateTime _time)
    {
        // Each part of the time goes in its own int key, down to milliseconds, and GetLogInTimePre
        // rebuilds them as a local DateTime.
        PlayerPrefs.SetInt("StaminaTime_year", _time.Year);
        PlayerPrefs.SetInt("StaminaTime_month", _time.Month);
        PlayerPrefs.SetInt("StaminaTime_day", _time.Day);
        PlayerPrefs.SetInt("StaminaTime_hour", _time.Hour);
        PlayerPrefs.SetInt("StaminaTime_minute", _time.Minute);
        PlayerPrefs.SetInt("StaminaTime_second", _time.Second);
        PlayerPrefs.SetInt("StaminaTime_millisecond", _time.Millisecond);
    }
    /// <summary>
    /// 获取体力刷新时间
    /// </summary>
    public static DateTime GetLogInTimePre()
    {
        // With nothing saved, the defaults yield a fixed past local time; CheckTimeStamina saves
        // the current time first when nothing is stored.
        int logyear = PlayerPrefs.GetInt("StaminaTime_year", 2015);
        int logmonth = PlayerPrefs.GetInt("StaminaTime_month", 1);
        int logday = PlayerPrefs.GetInt("StaminaTime_day", 1);
        int loghour = PlayerPrefs.GetInt("StaminaTime_hour", 0);
        int logminute = PlayerPrefs.GetInt("StaminaTime_minute", 0);
        int logsecond = PlayerPrefs.GetInt("StaminaTime_second", 0);
        int logmilliSencond = PlayerPrefs.GetInt("StaminaTime_millisecond", 0);

        // If the stored parts do not form a valid date, the DateTime constructor throws
        // ArgumentOutOfRangeException.
        DateTime logDate = new DateTime(logyear, logmonth, logday, loghour, logminute, logsecond, logmilliSencond, DateTimeKind.Local);
        return logDate;
    }

    /// <summary>
    /// 购买5点体力的弹框提示
    /// </summary>
    static void ShowTili()
    {
        // The player's answer goes to BuyStaminaBack, which picks one shop item per button.
        GUI3DPopupManager.Instance.ShowPopup("StaminaSupply", BuyStaminaBack);
    }

    /// <summary>
    /// Yes spends 180000 PlayerSoftCash on endless stamina only when the balance is strictly
    /// greater, so exactly 180000 leads to the recharge prompt. No buys the stored item, through a
    /// confirm popup when ShowConfirm.ShowConfirmWin is set. Cancel reopens StaminaSupply.
    /// </summary>
    static void callback(GUI3DPopupManager.PopupResult result)
    {
        switch (result)
        {
            //元宝购买5体力
            case GUI3DPopupManager.PopupResult.Yes:
                if (GameDataBase<GameData>.Instance.PlayerSoftCash > 180000)
                {
                    GameDataBase<GameData>.Instance.PlayerSoftCash -= 180000;
                    GameDataBase<GameData>.Instance.EndlessStrength = true;
                    GameDataBase<GameData>.Instance.Save();
                    if (aa != null)
                    {
                        aa();
                    }
                }
                else
                {
                    GUI3DPopupManager.Instance.ShowPopup("NormalWarn", "您的金币不足,是否现在充值？", CoinBuyStaminaBack);
                }
                break;
            //不购买体力
            case GUI3DPopupManager.PopupResult.No:

            // When MainMenuQuit.isDianxin is set and MM.GetMSICardID() returns 3, the price is
            // parsed from item.Name with 元 removed and capped at 20, so a name of 30元 shows 20.
            // The purchase still uses item.Id, so the cap changes only the message.
            if (MainMenuQuit.isDianxin&& MM.GetMSICardID() == 3)
            {
                Debug.Log(item.Name);
                int priceTemp = int.Parse(item.Name.Replace("元", string.Empty));
                if (priceTemp > 20)
                {
                    priceTemp = 20;
                }
                string priceText = string.Empty + priceTemp;

                if (ShowConfirm.ShowConfirmWin)
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确认花费" + priceText + "元购买" + item.Description + "吗?", callbackConfirm);
                }
                else
                {
                    OnBuyItem();
                }
            }
            else
            {
                if (ShowConfirm.ShowConfirmWin)
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确认花费" + item.Name + "元购买" + item.Description + "吗?", callbackConfirm);
                }
                else
                {
                    OnBuyItem();
                }
            }
                break;

            case GUI3DPopupManager.PopupResult.Cancel:
                GUI3DPopupManager.Instance.ShowPopup("StaminaSupply", BuyStaminaBack);
                break;
        }
    }

    /// <summary>
    /// Yes buys the stored item, No returns to the StaminaSupply popup, and other results do
    /// nothing.
    /// </summary>
    static void callbackConfirm(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            OnBuyItem();
        }
        else if (result == GUI3DPopupManager.PopupResult.No)
        {
            GUI3DPopupManager.Instance.ShowPopup("StaminaSupply", BuyStaminaBack);
        }
        
    }
    static void CoinBuyStaminaBack(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoShop", OnTransitionExecEnds, false);
        }
       
    }
    static void OnTransitionExecEnds(bool res)
    {
        Debug.Log("   界面回调############### " + res);
    }
    /// <summary>
    /// 购买体力道具
    /// </summary>
    static void OnBuyItem()
    {
        // Nothing is bought before BuyStaminaBack has stored an item.
        if (item == null)
        {
            return;
        }
        Shop.Instance.Purchase(item.Id, CallPurchase);
    }
    /// <summary>
    /// 刷新体力
    /// </summary>
    public static void OnRelease(GUI3DOnReleaseEvent evt)
    {
        // aa is raised as soon as the supply popup opens, before any choice, so enabled views
        // redraw at that point.
        if (!GameDataBase<GameData>.Instance.EndlessStrength)
        {
            ShowTili();
            if (aa != null)
            {
                aa();
            }
        }
        else
        {
            GUI3DPopupManager.Instance.ShowPopup("NormalWarn", "已经拥有无限体力！");
        }
       
    }

    /// <summary>
    /// Cancel picks shop item 9106 and Yes picks 9123, each stored in item so BuyStaminaBackConfirm
    /// can buy it; other results, such as No, just close the popup. The Yes branch parses item.Name
    /// unchanged, so that name must hold digits only.
    /// </summary>
    static void BuyStaminaBack(GUI3DPopupManager.PopupResult result)
    {
        switch (result)
        {
            //购买无限体力
            case GUI3DPopupManager.PopupResult.Cancel:
                Debug.Log("Buy Endless Strength");
                item = Shop.Instance.GetItem(9106);

            if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
            {
                int priceTemp = int.Parse(item.Name.Replace("元", string.Empty));
                if (priceTemp > 20)
                {
                    priceTemp = 20;
                }
                string priceText = string.Empty + priceTemp;

                if (ShowConfirm.ShowConfirmWin)
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确认花费" + priceText + "购买" + item.Description + "吗?", BuyStaminaBackConfirm);
                }
                else
                {
                    Shop.Instance.Purchase(9106, CallPurchase);
                }
            }
            else
             {
                if (ShowConfirm.ShowConfirmWin)
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确认花费" + item.Name + "购买" + item.Description + "吗?", BuyStaminaBackConfirm);
                }
                else
                {
                    Shop.Instance.Purchase(9106, CallPurchase);
                }
             }

                break;
            //购买10体力道具
            case GUI3DPopupManager.PopupResult.Yes:
                Debug.Log("Buy 10 Strength");
                item = Shop.Instance.GetItem(9123);
            if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
            {
                int priceTemp = int.Parse(item.Name);
                if (priceTemp > 20)
                {
                    priceTemp = 20;
                }
                string priceText = string.Empty + priceTemp;
                if (ShowConfirm.ShowConfirmWin)
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确认花费" + priceText + "元购买" + item.Description + "吗?", BuyStaminaBackConfirm);
                }
                else
                {
                    Shop.Instance.Purchase(9123, CallPurchase);
                }
            }
            else
            {
                if (ShowConfirm.ShowConfirmWin)
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确认花费" + item.Name + "元购买" + item.Description + "吗?", BuyStaminaBackConfirm);
                }
                else
                {
                    Shop.Instance.Purchase(9123, CallPurchase);
                }
            }

                break;
        }
    }

    /// <summary>
    /// Yes buys the item stored by BuyStaminaBack; aa is raised for any result, so enabled views
    /// redraw even when the player declines.
    /// </summary>
    static void BuyStaminaBackConfirm(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            Shop.Instance.Purchase(item.Id, CallPurchase);
        }
        if (aa != null)
        {
            aa();
        }
    }
    /// <summary>
    /// The result and message are not read: a redraw through aa is enough, since Refresh rereads
    /// stamina from GameData.
    /// </summary>
    static void CallPurchase(ShopBase<Shop>.PurchaseResult res,string str)
    {
        if (aa != null)
        {
            aa();
        }
    }
}
