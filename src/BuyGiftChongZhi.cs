/*
 * Offers one of two coin packs by popup and buys it when the player agrees. ShowJinbi picks pack
 * 9102 when soft cash is 5000 or less and 9104 otherwise, and stores it in item. callback then
 * either asks again through a ConfirmWarn popup or, when ShowConfirm.ShowConfirmWin is off, buys
 * at once.
 */
using UnityEngine;
using System;

public class BuyGiftChongZhi : MonoBehaviour
{

    private GUI3DButton button;
    private ItemInfo item;
    private DateTime nowTime;
    private DateTime beginTime;
    private bool hasShow = false;

    /// <summary>
    /// Restarts the timer that Update compares against one second before setting hasShow.
    /// </summary>
    void OnEnable()
    {
        beginTime = System.DateTime.Now;
        hasShow = false;
    }

    void Update()
    {
        nowTime = System.DateTime.Now;
        if (nowTime.Subtract(beginTime).TotalMilliseconds > 1000 && !hasShow)
        {
            hasShow = true;
        }

    }

    private void ShowJinbi()
    {
        if (GameDataBase<GameData>.Instance.PlayerSoftCash <= 5000)
        {
            GUI3DPopupManager.Instance.ShowPopup("BestSelling", callback: callback);
            item = Shop.Instance.GetItem(9102);
            Debug.Log("推送金币礼包2");
        }
        else
        {
            GUI3DPopupManager.Instance.ShowPopup("BestChaoZhi", callback: callback);
            item = Shop.Instance.GetItem(9104);
            Debug.Log("推送金币礼包4");
        }
    }


    void callback(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            string price;
            // The capped number only changes the prompt text; Purchase still uses item.Id.
            // int.Parse throws if Description is not a whole number.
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

    void OnBuyItem()
    {
        if (item == null)
        {
            return;
        }

        Shop.Instance.Purchase(item.Id);


    }

}
