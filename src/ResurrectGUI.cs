/*
 * Runs the resurrect prompt: a countdown of Timer seconds drives a progress bar and a number, and
 * meanwhile the player can resurrect, skip, or let time run out. OnEnable subscribes the buttons
 * and fills in the cost, the icons and the gap to the high score; Update counts down and reads
 * controller and joystick input. Resurrecting spends soft cash directly when enough is held.
 * Otherwise a confirm popup leads to a coin purchase or a shop transition, and one paid path goes
 * through OnCloseRMB and OnPurchaseCall.
 */
using UnityEngine;

/// <summary>
/// 复活按钮
/// </summary>
public class ResurrectGUI : MonoBehaviour
{
	#region Texts
	public Transform ResrrectText;
    #endregion

    #region Child UI
    public GUI3DButton Button;                    //复活
    public GUI3DButton ClickToContinue;           //不复活
    public GUI3DButton CloseBtn;		          // 结束游戏按钮
    public GUI3DText ResurrectCost;
    public GUI3DObject Skully_Icon;
    public GUI3DObject Cost_Icon;
    public GUI3DProgressBar TimeBar;              //时间下降的进度条 
    public GUI3DText TimingNum;                   //计时
    public GUI3DText RecordScore;                 //你的战绩
    #endregion

    /// <summary>
    /// Seconds after the prompt opens during which resurrect clicks are ignored; OnClick compares
    /// timer against Timer minus this.
    /// </summary>
    private const float IGNORE_CLICK_RESURRECT_TIME = 0.25f;
    /// <summary>
    /// Grace period for the skip buttons: with Timer 5, a skip release is honoured only once timer
    /// drops below 4.
    /// </summary>
    private const float IGNORE_CLICK_SKIP_TIME = 1.0f;

    /// <summary>
    /// Countdown length in seconds. It is also the reset value whenever the countdown restarts, and
    /// the divisor for the progress bar.
    /// </summary>
    public float Timer = 5f;    //时间计时 
    /// <summary>
    /// Seconds left; Update lowers it by GUI3DManager's DeltaTime.
    /// </summary>
    private float timer;

    /// <summary>
    /// Set once a resurrection starts, so Update stops counting down and reading input.
    /// </summary>
    private bool resurrecting;

    #region Unity events
    /// <summary>
    /// Cost captured in OnClick and reused by the popup and purchase callbacks that run later.
    /// </summary>
    private int resurrectCost;

    public void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so each enable pairs with one
        // subscription. The close button shares the skip handler.
        Button.ClickEvent += OnClick;
        ClickToContinue.ReleaseEvent += OnReleaseClickToContinue;
        if (CloseBtn){
			CloseBtn.ReleaseEvent += OnReleaseClickToContinue;
		}
        // The cost is shown as text, and the branches below compare that text rather than the
        // number.
        ResurrectCost.Text = CharHelper.GetAvatar().inventory.GetResurrectCost().ToString();
        Debug.Log("使用复活次数 = " + CharHelper.GetAvatarFlags().numberOfUsedResurrects +"；花费:"+ CharHelper.GetAvatar().inventory.GetResurrectCost());
            // A cost of "0" shows the skull icon and the ResrrectText object instead of the cost
            // icon.
            if (ResurrectCost.Text == "0")
            {
                Skully_Icon.gameObject.SetActive(true);
                Cost_Icon.gameObject.SetActive(false);
				ResrrectText.gameObject.SetActive(true);
            }
            else
            {
				ResrrectText.gameObject.SetActive(false);
                Skully_Icon.gameObject.SetActive(false);
                Cost_Icon.gameObject.SetActive(true);
            }
            // A cost of "3" gets a currency suffix, a different position and scale, and a hidden
            // coin icon. Any other cost uses the default layout with the coin icon shown.
            if (ResurrectCost.Text == "3")
            {
				ResurrectCost.Text = "3 元";
                ResurrectCost.transform.localPosition = new Vector3(-120, 3, 0);
                ResurrectCost.transform.localScale = Vector3.one * 0.7f; 
                Cost_Icon.transform.FindChild("Coin_Icon").gameObject.SetActive(false);
            }
            else
            {
                ResurrectCost.transform.localPosition = new Vector3(-100, 0, 0);
                ResurrectCost.transform.localScale = Vector3.one * 0.65f; ;
                Cost_Icon.transform.FindChild("Coin_Icon").gameObject.SetActive(true);
            }
        // Every enable restarts the countdown at a full bar and clears the resurrecting flag.
        timer = Timer;
        TimeBar.Progress = 100;
        resurrecting = false;

        //你的战绩
        int recored = CharHelper.GetAvatar().score.Highscore - CharHelper.GetAvatar().score.Score;
        // Shows the points still needed to reach the high score, hidden when zero or negative. For
        // example, high score 1200 and score 1500 give -300 and no label.
        RecordScore.gameObject.SetActive(recored > 0);
        RecordScore.Text = recored.ToString();
    }

    public void Update()
    {
        // Do we have anything on the cue, not resurrecting and not loading another menu?
        if (!resurrecting && GUI3DPopupManager.Instance.CurrentPopup == null)
        {
            // The countdown pauses while a popup is open, so confirm dialogs opened from OnClick
            // keep the timer from expiring underneath them.
            timer -= MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;   //复活倒计时
            // Ceil shows 4.2 seconds as 5 and 0.1 as 1. In the final else, the bar gets a whole
            // percentage, so 2.5 of 5 seconds left gives 50.
            TimingNum.Text = string.Empty + Mathf.Ceil(timer);

            //摇杆
            if (MonoBehaviorSingleton<MogaInput>.Instance.IsConnected()){
                // On a connected MogaInput controller, A or Select acts as the resurrect button,
                // and B declines at once without waiting for the timer.
                if (MonoBehaviorSingleton<MogaInput>.Instance.GetButtonADown() || MonoBehaviorSingleton<MogaInput>.Instance.GetButtonSelectDown()){
				    Button.OnClick(Vector3.zero);
                }
                else if (MonoBehaviorSingleton<MogaInput>.Instance.GetButtonBDown()){
                    // With MM.PushMoreSDK set, declining opens GiftManager's push billing instead
                    // of ending the game. The timer resets either way, so the prompt counts again
                    // if it stays open.
                    if (MM.PushMoreSDK){
                        GiftManager.Instance.ShowPushBilling(true);
                    }
                    else{
                        MonoBehaviorSingleton<GameLogic>.Instance.EndGameNoResurrect();
                    }
					timer = Timer;
                }
            }
            // Joystick button 0 resurrects; running out of time or pressing joystick button 1
            // declines, with the same MM.PushMoreSDK choice as above.
            if (Input.GetKeyDown(KeyCode.JoystickButton0))	{
                Button.OnClick(Vector3.zero);
            }
            else if (timer <= 0.0f || Input.GetKeyDown(KeyCode.JoystickButton1))
            {
                if (MM.PushMoreSDK)
                {
                    GiftManager.Instance.ShowPushBilling(true);
                }
                else{
                    MonoBehaviorSingleton<GameLogic>.Instance.EndGameNoResurrect();
                }
                timer = Timer;
            }
            else{
                // Update bar
                TimeBar.Progress = (int)(100 * (timer / Timer));
            }
        }
    }

    public void OnDisable()
    {
        // Mirrors the subscriptions made in OnEnable.
        Button.ClickEvent -= OnClick; ;
        ClickToContinue.ReleaseEvent -= OnReleaseClickToContinue;
        if (CloseBtn ){
            CloseBtn.ReleaseEvent -= OnReleaseClickToContinue;
		}
    }
    #endregion

    #region Callbacks
    /// <summary>
    /// Hides the hint text and records in PlayerPrefs that it was shown, then tries to pay for a
    /// resurrection once outside the ignore window.
    /// </summary>
    private void OnClick(GUI3DOnClickEvent evt)
    {
        ResrrectText.gameObject.SetActive(false);
        print("Set.................................");
        PlayerPrefs.SetString("ShowedResurrectText","Showed");
        // With Timer 5, clicks are ignored while timer is above 4.75, the first quarter second
        // after OnEnable.
        if (timer < Timer - IGNORE_CLICK_RESURRECT_TIME)
        {
            // Reads the cost from the inventory again and stores it for the callbacks below.
            resurrectCost = CharHelper.GetAvatar().inventory.GetResurrectCost();
            //电信复活使用rmb
            if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3 && resurrectCost == 3)
            {
                // Reached when MainMenuQuit.isDianxin is set, MM.GetMSICardID() is 3 and the cost
                // is 3. A confirm popup offers a paid purchase handled by OnCloseRMB, and no soft
                // cash is touched.
                Debug.Log("电信使用RMB复活");
                GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确定花费" + resurrectCost + "元进行复活吗？", OnCloseRMB);
                return;
            }
            // Do we have enough cash?
            if (PlayerAccount.GameData.PlayerSoftCash >= resurrectCost)
            {
                // Yep, do the resurrection
                PlayerAccount.GameData.PlayerSoftCash -= resurrectCost;
                // The cost was just deducted from soft cash and is saved before the resurrection
                // starts.
                GameDataBase<GameData>.Instance.Save();

                // The flag is set before GameLogic.Resurrect so the countdown stops. The lifenum
                // counter goes up, and the event reports the cost times 500.
                resurrecting = true;
                MonoBehaviorSingleton<GameLogic>.Instance.Resurrect();
                PlayerPrefs.SetInt("lifenum", PlayerPrefs.GetInt("lifenum", 0) + 1);//购买生命计数
                MM.onEvent("3", "life" + resurrectCost, "" + resurrectCost * 500, "", "");
            }
            else
            {
                // Not enough cash, so the countdown restarts and the player has full time once the
                // popup closes.
                timer = Timer;
                TimeBar.Progress = 100;

                string str = string.Empty;
                ItemInfo info = Shop.Instance.GetItem(2003);
                MarketItemInfo item = (MarketItemInfo)info;

                str = GUI3DLocalization.Instance.GetText("Popups", "BuySomeFor", "!BAD_TEXT!");
                str = string.Format(str, item.PackCount, item.LocalCurrencyPrice);
                // The shortfall picks the coin pack offered: up to 6000 the first coins item, up
                // to 15000 the second, up to 38000 the third, and anything larger the fourth. For
                // example, cost 8000 with 1000 held gives 7000 and the second pack.
                int needcash = resurrectCost - GameDataBase<GameData>.Instance.PlayerSoftCash;
                // The coins item list needs at least four entries for the branches below.
                ItemInfo[] cashitems = Shop.Instance.GetItemsByType("coins");
                string buyitem = "null";
                string buyitemprice = "null";
                if (needcash > 0 && needcash <= 6000)
                {
                    buyitem = cashitems[0].Name;
                    buyitemprice = cashitems[0].Description;
                }
                else if (needcash <= 15000)
                {
                    buyitem = cashitems[1].Name;
                    buyitemprice = cashitems[1].Description;
                }
                else if (needcash <= 38000)
                {
                    buyitem = cashitems[2].Name;
                    buyitemprice = cashitems[2].Description;
                }
                else
                {
                    if (needcash > 158000){ }
                    buyitem = cashitems[3].Name;
                    buyitemprice = cashitems[3].Description;
                }
                // When MM.GetEnoughMoneyType() is true, the popup names the chosen pack with its
                // price from the item's Description; otherwise it only asks whether to top up.
                // Both answers go to OnCloseNotEnoughMoney.
                if (MM.GetEnoughMoneyType())
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足,是否花费 " + buyitemprice + "元 购买" + buyitem + "？", OnCloseNotEnoughMoney);
                }
                else
                {
                    GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足，是否进行充值？", OnCloseNotEnoughMoney);
                }
                

            }
        }
    }

    //兼容多麦
    private void OnPurchase(Shop.PurchaseResult res, string error)
    {
		// Closes the current popup first. Only an Ok result spends the stored cost from soft cash,
		// saves and resurrects; Error and Cancel do nothing more.
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);

        switch (res)
        {
            case Shop.PurchaseResult.Ok:
                PlayerAccount.GameData.PlayerSoftCash -= resurrectCost;
                GameDataBase<GameData>.Instance.Save();


                MonoBehaviorSingleton<GameLogic>.Instance.Resurrect();
                break;
            case Shop.PurchaseResult.Error:
                break;
            case Shop.PurchaseResult.Cancel:
                // Do we want to do anything here?
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Skip handler for ClickToContinue and CloseBtn. Outside the one-second grace window it zeroes
    /// timer, so the next counting Update declines as if time had run out.
    /// </summary>
    private void OnReleaseClickToContinue(GUI3DOnReleaseEvent evt)
    {
        Debug.Log(timer + "···················跳过复活································" + Timer + ":" + IGNORE_CLICK_SKIP_TIME);
        if (timer < Timer - IGNORE_CLICK_SKIP_TIME)
        {
            timer = 0;
        }
    }
    #endregion


    /// <summary>
    /// Answer to the paid-resurrect confirm. Yes starts a Shop purchase of item 9124 with
    /// OnPurchaseCall as the result handler; any other answer leaves the prompt running.
    /// </summary>
    private void OnCloseRMB(GUI3DPopupManager.PopupResult result)
    {
        Debug.Log(result);
        
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            Shop.Instance.Purchase(9124, OnPurchaseCall);
        }
    }

    /// <summary>
    /// Only an Ok result resurrects, with resurrecting set first so the countdown stops. No soft
    /// cash is spent on this path.
    /// </summary>
    private void OnPurchaseCall(Shop.PurchaseResult res, string str)
    {
        Debug.Log("人民币复活    " + res);
        if (res == Shop.PurchaseResult.Ok)
        {
            resurrecting = true;
            MonoBehaviorSingleton<GameLogic>.Instance.Resurrect();
        }
    }

    /// <summary>
    /// Yes counts a bought life and reports it. It then transitions to the shop when
    /// MM.GetEnoughMoneyType() is false, or buys the pack through OnCloseNotEnoughMoney1 with the
    /// same Yes result.
    /// </summary>
    void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            PlayerPrefs.SetInt("lifenum", PlayerPrefs.GetInt("lifenum", 0) + 1);//购买生命计数
            Debug.Log("888888:     " + resurrectCost);
            MM.onEvent("3", "life" + resurrectCost, "" + resurrectCost * 500, "", "");
            if (!MM.GetEnoughMoneyType())
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoShop", false);
            }
            else
            {
                OnCloseNotEnoughMoney1(result);
            }       
        }
    }

    /// <summary>
    /// Removes itself from MissionMonthDayManager's CallBackEvent, recomputes the shortfall from
    /// current cash, and buys the matching coin pack using OnClick's thresholds. No resurrection is
    /// started here.
    /// </summary>
    void OnCloseNotEnoughMoney1(GUI3DPopupManager.PopupResult result)
    {
        Debug.Log("关闭钻石不足" + resurrectCost + "/" + GameDataBase<GameData>.Instance.PlayerSoftCash);
        MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney1;
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            bool check = false;
            int needMoney = resurrectCost - GameDataBase<GameData>.Instance.PlayerSoftCash;//需要购买的钻石数
            Debug.Log("需购买：：" + needMoney);
            ItemInfo[] spikeItems = Shop.Instance.GetItemsByType("coins");
            if (needMoney > 0 && needMoney <= 6000)
            {
                Debuger.Log("弹出商城 ：" + spikeItems[0].Id);
                // The first pack reports pushshop20 and the three larger ones pushshop288.
                MM.onEvent("2", "pushshop" + 20, "", "", "");
                if (Shop.Instance.Purchase(spikeItems[0].Id))
                {
                    check = true;

                }
            }
            else if (needMoney <= 15000)
            {
                Debuger.Log("弹出商城 ：" + spikeItems[1].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");
                if (Shop.Instance.Purchase(spikeItems[1].Id))
                {
                    check = true;

                }
            }
            else if (needMoney <= 38000)
            {
                Debuger.Log("弹出商城 ：" + spikeItems[2].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");
                if (Shop.Instance.Purchase(spikeItems[2].Id))
                {
                    check = true;

                }
            }
            else
            {
                if (needMoney > 158000) { }
                Debuger.Log("弹出商城 ：" + spikeItems[3].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");
                if (Shop.Instance.Purchase(spikeItems[3].Id))
                {
                    check = true;

                }
            }
        }
    }
}
