/*
 * After repeated failures, offers a character pack the player does not own yet. OnEnable schedules
 * ShowJuese when GameData's FailedNo is at least 3. ShowJuese checks which of items 11, 10, 20 and
 * 19 are owned, shows the popup for pack 9117 or 9118, and stores that pack in item. It then
 * resets FailedNo to 0 unless it returned early. callback and callbackConfirm carry a Yes through
 * to OnBuyItem.
 */
using UnityEngine;


public class BuyGiftJuese : MonoBehaviour
{


    private GUI3DButton button;
    private ItemInfo item;

    bool Failed = true;

    void OnEnable()
    {
        print(GameDataBase<GameData>.Instance.FailedNo + "...........................");
        // The blockMaxLevel key defaults to 1, so a player without the key passes this test.
        // Invoke runs on scaled time, so while Time.timeScale is 0, ShowJuese waits until time
        // resumes.
        if (GameDataBase<GameData>.Instance.FailedNo >= 3 && PlayerPrefs.GetInt("blockMaxLevel", 1) > 0)
        {
            Invoke("ShowJuese", 0.5f);
            Debug.Log(Time.timeScale + "+++++++++++++");

        }

    }

    /// <summary>
    /// 判断是否已经拥有超值礼包的两个角色
    /// </summary>
    /// <returns></returns>
    bool HasChaozhijuese()
    {
        return Shop.Instance.HasPurchasedItem(11) && Shop.Instance.HasPurchasedItem(10);

    }

    /// <summary>
    /// 判断是否拥有角色礼包里的角色
    /// </summary>
    /// <returns></returns>
    bool HasJuese()
    {
        return Shop.Instance.HasPurchasedItem(20) && Shop.Instance.HasPurchasedItem(19);
    }

    /// <summary>
    /// 在结束界面出现时 在没有购买的角色里让其中一个角色弹出推荐购买
    /// </summary>

    void ShowJuese()
    {
        if (Failed)
        {

            float random = Random.Range(0f, 10);
            float random1 = Random.Range(0f, 10);

            //有超值礼包的角色但没有角色礼包的角色
            if (HasChaozhijuese() && !HasJuese())
            {
                // In this branch at least one of items 20 and 19 is missing, so one of the three
                // returns below always fires. Nothing is shown and FailedNo keeps its value, so
                // the next OnEnable tries again.
                bool _yesumo = Shop.Instance.HasPurchasedItem(20);
                bool _yesxueren = Shop.Instance.HasPurchasedItem(19);
                if (!_yesumo && !_yesxueren)
                {
                    return;
                }
                else if (!_yesumo && _yesxueren)
                {
                    return;
                }
                else if (_yesumo && !_yesxueren)
                {
                    return;
                }
            }
            //没有超值礼包的角色  但是有角色礼包的角色
            else if (!HasChaozhijuese() && HasJuese())
            {
                // In this branch at least one of items 11 and 10 is missing, so a popup always
                // appears. It is the missing item's pack, or, when both are missing, random1 above
                // 5 gives 9117 and anything else gives 9118.
                bool _tanxianjia = Shop.Instance.HasPurchasedItem(11);
                bool _yisheng = Shop.Instance.HasPurchasedItem(10);

                //弹出没有的角色 弹窗
                if (!_tanxianjia && !_yisheng)
                {
                    if (random1 > 5)
                    {
                        print("tanxianjia");
                        GUI3DPopupManager.Instance.ShowPopup("Gift_jueseTanxianjia", callback: callback);
                        item = Shop.Instance.GetItem(9117);
                        Debug.Log("推送探险家礼包");
                    }
                    else
                    {
                        print("yisheng");
                        GUI3DPopupManager.Instance.ShowPopup("Gift_jueseYisheng", callback: callback);
                        item = Shop.Instance.GetItem(9118);
                        Debug.Log("推送医生礼包");
                    }
                }
                //弹出未买的角色弹窗
                else if (!_tanxianjia && _yisheng)
                {
                    print("xueren");
                    GUI3DPopupManager.Instance.ShowPopup("Gift_jueseTanxianjia", callback: callback);
                    item = Shop.Instance.GetItem(9117);
                    Debug.Log("推送探险家礼包");
                }
                else if (_tanxianjia && !_yisheng)
                {
                    print("chiyan");
                    GUI3DPopupManager.Instance.ShowPopup("Gift_jueseYisheng", callback: callback);
                    item = Shop.Instance.GetItem(9118);
                    Debug.Log("推送医生礼包");
                }
            }
            //两者都没有
            else if (!HasChaozhijuese() && !HasJuese())
            {
                // The outer random1 test splits this case about evenly. Above 5, it offers pack
                // 9117 or 9118 from the 11/10 ownership checks. Otherwise it falls into the 20/19
                // checks, which always return because HasJuese is false here.
                if (random1 > 5)
                {
                    bool _tanxianjia = Shop.Instance.HasPurchasedItem(11);
                    bool _yisheng = Shop.Instance.HasPurchasedItem(10);

                    //弹出没有的角色 弹窗
                    if (!_tanxianjia && !_yisheng)
                    {
                        if (random1 > 5)
                        {
                            print("tanxianjia");
                            GUI3DPopupManager.Instance.ShowPopup("Gift_jueseTanxianjia", callback: callback);
                            item = Shop.Instance.GetItem(9117);
                            Debug.Log("推送探险家礼包");
                        }
                        else
                        {
                            print("yisheng");
                            GUI3DPopupManager.Instance.ShowPopup("Gift_jueseYisheng", callback: callback);
                            item = Shop.Instance.GetItem(9118);
                            Debug.Log("推送医生礼包");
                        }
                    }
                    //弹出未买的角色弹窗
                    else if (!_tanxianjia && _yisheng)
                    {
                        print("xueren");
                        GUI3DPopupManager.Instance.ShowPopup("Gift_jueseTanxianjia", callback: callback);
                        item = Shop.Instance.GetItem(9117);
                        Debug.Log("推送探险家礼包");
                    }
                    else if (_tanxianjia && !_yisheng)
                    {
                        print("chiyan");
                        GUI3DPopupManager.Instance.ShowPopup("Gift_jueseYisheng", callback: callback);
                        item = Shop.Instance.GetItem(9118);
                        Debug.Log("推送医生礼包");
                    }
                }
                else
                {
                    bool _yesumo = Shop.Instance.HasPurchasedItem(20);
                    bool _yesxueren = Shop.Instance.HasPurchasedItem(19);
                    if (!_yesumo && !_yesxueren)
                    {
                        return;
                    }
                    else if (!_yesumo && _yesxueren)
                    {
                        return;
                    }
                    else if (_yesumo && !_yesxueren)
                    {
                        return;
                    }
                }
            }
            //两者都有
            else
            {

            }

            // Reached only when no early return fired, that is after a popup or when all four
            // items are owned. The counter restarts, so three more failures are needed before the
            // next offer.
            GameDataBase<GameData>.Instance.FailedNo = 0;

        }
    }

    /// <summary>
    /// Only Yes leads on to a purchase. The confirmation shows Description as the price. When
    /// MainMenuQuit.isDianxin is set and MM.GetMSICardID() returns 3, it shows Description parsed
    /// as an integer and capped at 20 instead, so "30" shows 20 and "6" shows 6. The cap changes
    /// only the text.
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
    /// item stays null when no popup was shown, and then nothing is bought.
    /// </summary>
    void OnBuyItem()
    {
        if (item == null)
        {
            return;
        }

        Shop.Instance.Purchase(item.Id);


    }




}
