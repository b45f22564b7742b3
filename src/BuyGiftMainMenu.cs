/*
 * Offers a pack the player does not own, once per run, when the menu transition ends. Show runs on
 * the GUI3DTransition's end and, past block level 6, calls CallLogInAward, whose static isFirst
 * flag lets ShowMainMenuPacket run only the first time. ShowMainMenuPacket maps ownership of the
 * VIP, Chaozhi and Tehui groups to a Have* method, which picks at random among groups not owned.
 * The Show* methods open a popup and store its pack in item, and callback, callbackConfirm and
 * OnBuyItem carry a Yes through to Shop.Instance.Purchase.
 */
using UnityEngine;

public class BuyGiftMainMenu : MonoBehaviour
{

    private GUI3DButton button;
    private ItemInfo item;

    private GUI3DTransition gl;
    private int loginCount;
    private string DatePre;

    /// <summary>
    /// Static, so it outlives this instance and scene reloads; once cleared, no further pack is
    /// offered for the rest of the run.
    /// </summary>
    static bool isFirst = true;



    /// <summary>
    /// The handler is added here and never removed, so it fires at every end of this transition;
    /// isFirst limits the offer to one.
    /// </summary>
    void Start()
    {
        gl = GetComponent<GUI3DTransition>();
        gl.TransitionEndEvent += Show;
    }

    void Show(GUI3DOnTransitionEndEvent evt)
    {
        //第几天登陆计数
        loginCount = PlayerPrefs.GetInt("LOGINCount", 0);
        DatePre = PlayerPrefs.GetString("LOGINTIME", "20150101");
        string DateAfter = System.DateTime.Now.ToString("yyyyMMdd");

        //计算登陆时间差
        if (int.Parse(DateAfter) - int.Parse(DatePre) > 0 && isFirst)
        {
        }
        // blockMaxLevel defaults to 1, so this test fails until a value above 6 is stored.
        if (PlayerPrefs.GetInt("blockMaxLevel", 1) > 6)
            CallLogInAward(GUI3DPopupManager.PopupResult.Yes);
    }

    /// <summary>
    /// Stores today's date and the incremented count. Past level 6, it then shows the reward popup
    /// with (loginCount + 1) * 100 as text, so a stored count of 2 shows "300". Closing the popup
    /// calls CallLogInAward.
    /// </summary>
    void CallLogIn(GUI3DPopupManager.PopupResult res)
    {
        //加天计数
        PlayerPrefs.SetInt("LOGINCount", loginCount + 1);
        PlayerPrefs.SetString("LOGINTIME", System.DateTime.Now.ToString("yyyyMMdd"));
        if (PlayerPrefs.GetInt("blockMaxLevel", 1) > 6)
        {


            GUI3DPopupManager.Instance.ShowPopup("LogInReward", (loginCount + 1) * 100 + "", callback: CallLogInAward);
        }
    }

    void CallLogInAward(GUI3DPopupManager.PopupResult res)
    {
        if (isFirst)
        {
            ShowMainMenuPacket();

            isFirst = false;
        }
    }

    void ShowMainMenuPacket()
    {
        // Each test calls the Has* methods again, so the shop is queried once per check. When all
        // three groups are owned, nothing is shown.
        if (!HasVIP() && !HasChaozhi() && !HasTehui())
        {
            HaveNotBuy();
        }
        else if (!HasVIP() && !HasChaozhi() && HasTehui())
        {
            HaveTehui();
        }
        else if (!HasVIP() && HasChaozhi() && !HasTehui())
        {
            HaveChaozhi();
        }
        else if (!HasVIP() && HasChaozhi() && HasTehui())
        {
            HaveChaozhiTeHui();
        }
        else if (HasVIP() && !HasChaozhi() && !HasTehui())
        {
            HaveVIP();
        }
        else if (HasVIP() && !HasChaozhi() && HasTehui())
        {
            HaveVIPTehui();
        }
        else if (HasVIP() && HasChaozhi() && !HasTehui())
        {
            HaveVIPChaozhi();
        }
        else if (HasVIP() && HasChaozhi() && HasTehui())
        {

        }

    }



    /// <summary>
    /// The group counts as owned only when both 20 and 19 are bought. Owning just one leaves it
    /// eligible, and ShowChaozhi then offers the other's pack.
    /// </summary>
    bool HasChaozhi()
    {
        return Shop.Instance.HasPurchasedItem(20) && Shop.Instance.HasPurchasedItem(19);
    }

    bool HasTehui()
    {
        return false;
    }

    bool HasVIP()
    {
        return Shop.Instance.HasPurchasedItem(9114);
    }

    void HaveVIPChaozhi()
    {
        ShowTehui();
    }

    void HaveVIPTehui()
    {
        ShowChaozhi();
    }

    void HaveVIP()
    {
        float random = Random.Range(0f, 10);
        if (random < 5)
        {
            ShowTehui();
        }
        else
        {
            ShowChaozhi();
        }
    }

    void HaveChaozhiTeHui()
    {
        ShowVIP();
    }

    void HaveChaozhi()
    {
        float random = Random.Range(0f, 10);
        if (random < 5)
        {
            ShowTehui();
        }
        else
        {
            ShowVIP();
        }
    }

    void HaveTehui()
    {
        float random = Random.Range(0f, 10);
        if (random < 5)
        {
            ShowChaozhi();
        }
        else
        {
            ShowVIP();
        }
    }

    /// <summary>
    /// Random.Range(0f, 10) gives a float from 0 to 10. Below 4 gives about a 40% chance of
    /// Chaozhi, 4 up to 7 about 30% Tehui, and the rest about 30% VIP.
    /// </summary>
    void HaveNotBuy()
    {
        //弹出优惠礼包
        float random = Random.Range(0f, 10);
        if (random < 4)
        {
            ShowChaozhi();
        }
        else if (random < 7)
        {
            ShowTehui();
        }
        else
        {
            ShowVIP();
        }
    }

    void ShowVIP()
    {
        GUI3DPopupManager.Instance.ShowPopup("Gift_vip0", callback: callback);
        item = Shop.Instance.GetItem(9114);
        Debug.Log("推送VIP礼包");
    }

    /// <summary>
    /// With neither 20 nor 19 owned, random above 5 gives pack 9109 and anything else 9110. With
    /// only 19 owned it offers 9109, and with only 20 owned it offers 9110. If both are owned,
    /// nothing is shown and item keeps its earlier value.
    /// </summary>
    void ShowChaozhi()
    {
        //弹出角色选择
        float random = Random.Range(0f, 10);
        bool _yesumo = Shop.Instance.HasPurchasedItem(20);
        bool _yesxueren = Shop.Instance.HasPurchasedItem(19);
        if (!_yesumo && !_yesxueren)
        {
            if (random > 5)
            {
                print("xueren");
                GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1", callback: callback);
                item = Shop.Instance.GetItem(9109);
                Debug.Log("推送雪人礼包");
            }
            else
            {
                print("chiyan");
                GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2", callback: callback);
                item = Shop.Instance.GetItem(9110);
                Debug.Log("推送恶魔礼包");
            }
        }
        else if (!_yesumo && _yesxueren)
        {
            print("xueren");
            GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1", callback: callback);
            item = Shop.Instance.GetItem(9109);
            Debug.Log("推送雪人礼包");
        }
        else if (_yesumo && !_yesxueren)
        {
            print("chiyan");
            GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2", callback: callback);
            item = Shop.Instance.GetItem(9110);
            Debug.Log("推送恶魔礼包");
        }
    }

    /// <summary>
    /// A three-way split over 0 to 10: below 3 gives pack 9111 (about 30%), below 6.5 gives 9112
    /// (35%), and the rest gives 9113 (35%).
    /// </summary>
    void ShowTehui()
    {
        //弹出三种优惠礼包
        float random = Random.Range(0f, 10);
        if (random < 3)
        {
            GUI3DPopupManager.Instance.ShowPopup("Gift_TimeTehui1", callback: callback);
            item = Shop.Instance.GetItem(9111);
            Debug.Log("推送特惠礼包1");
        }
        else if (random < 6.5f)
        {
            GUI3DPopupManager.Instance.ShowPopup("Gift_TimeTehui2", callback: callback);
            item = Shop.Instance.GetItem(9112);
            Debug.Log("推送特惠礼包2");
        }
        else
        {
            GUI3DPopupManager.Instance.ShowPopup("Gift_TimeTehui3", callback: callback);
            item = Shop.Instance.GetItem(9113);
            Debug.Log("推送特惠礼包3");
        }
    }

    /// <summary>
    /// Only Yes continues. The price text is Description, or, when MainMenuQuit.isDianxin is set
    /// and MM.GetMSICardID() returns 3, its integer value capped at 20, so "30" reads 20. The cap
    /// affects only the prompt.
    /// </summary>
    void callback(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            string price;
            if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
            {
                int t = int.Parse(item.Description);
                if (t > 20)
                {
                    t = 20;
                }
                price = "" + t;
            }
            else
            {
                price = item.Description;
            }
            if (ShowConfirm.ShowConfirmWin)
            {
                GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "确认花费" + price + "元购买" + item.Name + "吗?", callback: callbackConfirm);
            }
            else
            {
                OnBuyItem();
            }
        }
    }

    void callbackConfirm(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            OnBuyItem();
        }

    }

    /// <summary>
    /// Passes BuyResult to Purchase, and BuyResult only logs the outcome.
    /// </summary>
    void OnBuyItem()
    {
        if (item == null)
        {
            return;
        }
        Shop.Instance.Purchase(item.Id, BuyResult);
    }

    private void BuyResult(ShopBase<Shop>.PurchaseResult res, string error)
    {
        Debug.Log("购买结果：" + res + "。。。。。。。。。。。。。。。。。。。。。。。。。。。。");
    }
}
