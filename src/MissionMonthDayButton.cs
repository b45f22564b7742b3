/*
 * Handles taps on the reward-exchange and navigation buttons of the daily and monthly mission
 * panel, picking the action by the button GameObject's own name. Stars and suns are the static
 * balances kept in MissionMonthDayManager. Each exchange checks the balance, then grants either
 * the shop role the manager currently offers or 500 hard cash, deducts the cost and persists the
 * result through MissionMonthDayManager.SaveData. Changes to hard cash are also saved through
 * GameData.Save and PlayerPrefsWrapper.Save. Close returns to the screen recorded in the manager's
 * CallName, and RefreshCost spends hard cash to reroll the unclaimed missions.
 */
using System;
using UnityEngine;

public class MissionMonthDayButton : MonoBehaviour
{
    /// <summary>
    /// Cached on the first enable or disable; both lifecycle methods fetch it lazily, so either one
    /// can run first.
    /// </summary>
    private GUI3DButton button;

    public MissionMonthDayButton()
    {
    }

    private void OnEnable()
    {
        if (this.button == null)
        {
            this.button = base.GetComponent<GUI3DButton>();
        }
        // Subscribing here and removing the same handler in OnDisable leaves one handler attached
        // while enabled; without the removal, re-enabling would make OnRelease fire twice per tap.
        this.button.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(this.OnRelease);
    }

    private void OnDisable()
    {
        if (this.button == null)
        {
            this.button = base.GetComponent<GUI3DButton>();
        }
        this.button.ReleaseEvent -= new GUI3DInteractiveObject.OnReleaseEvent(this.OnRelease);
    }

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        Debug.Log(string.Concat(new object[] { "点击任务:", evt.Name, " name:", base.name, " Target:", evt.Target }));
        // The switch keys on the button's GameObject name, so renaming the object in the scene
        // disconnects its action, and any unmatched name does nothing.
        switch (base.name)
        {
            case "ButtonStar1":
                Debug.Log("兑换星星1");
                // Costs 66 stars; the role offered is the one MissionMonthDayManager.Init picked
                // from the star roles not yet purchased.
                if (MissionMonthDayManager.MyStarNum >= 66)
                {
                    int storeID = MissionMonthDayManager.Instance.StarRoleID;
                    // An already owned role is rejected before any stars are taken, so this return
                    // leaves the balance unchanged.
                    if (MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(storeID).Purchased)
                    {
                        MM.showToast("已购买");
                        Debug.Log("已购买");
                        return;
                    }
                    // The shop item is flagged purchased and recorded in GameData with its current
                    // upgrades and count, and only then are the 66 stars deducted and the new
                    // balance persisted.
                    MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(storeID).Purchased = true;
                    GameDataBase<GameData>.Instance.PurchaseItem(storeID, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(storeID).Upgrades, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(storeID).Count);
                    MissionMonthDayManager.MyStarNum -= 66;
                    MissionMonthDayManager.SaveData();
                }
                else
                {
                    MM.showToast("星星不足");
                    Debug.Log("星星不足");
                }
                break;

            case "ButtonStar2":
                Debug.Log("兑换星星2");
                // 35 stars buy 500 hard cash; for example, 40 stars leave 5 and add 500 to
                // PlayerHardCash.
                if (MissionMonthDayManager.MyStarNum >= 35)
                {
                    MissionMonthDayManager.MyStarNum -= 35;
                    GameDataBase<GameData>.Instance.PlayerHardCash += 500;
                    // Both the GameData save and PlayerPrefsWrapper.Save run so the added hard
                    // cash is written, then SaveData stores the reduced star count.
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
                    MissionMonthDayManager.SaveData();
                }
                else
                {
                    MM.showToast("星星不足");
                    Debug.Log("星星不足");
                }
                break;

            case "ButtonSun1":
                Debug.Log("兑换太阳1");
                // Same flow as ButtonStar1, but it uses the sun balance, a cost of 38 and the
                // manager's SunRoleID.
                if (MissionMonthDayManager.MySunNum >= 38)
                {
                    int num = MissionMonthDayManager.Instance.SunRoleID;
                    if (MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(num).Purchased)
                    {
                        MM.showToast("已购买");
                        Debug.Log("已购买");
                        return;
                    }
                    MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(num).Purchased = true;
                    GameDataBase<GameData>.Instance.PurchaseItem(num, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(num).Upgrades, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(num).Count);
                    MissionMonthDayManager.MySunNum -= 38;
                    MissionMonthDayManager.SaveData();
                }
                else
                {
                    MM.showToast("太阳不足");
                    Debug.Log("太阳不足");
                }
                break;

            case "ButtonSun2":
                Debug.Log("兑换太阳2");
                // 20 suns buy 500 hard cash, mirroring ButtonStar2.
                if (MissionMonthDayManager.MySunNum >= 20)
                {
                    MissionMonthDayManager.MySunNum -= 20;
                    GameDataBase<GameData>.Instance.PlayerHardCash += 500;
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
                    MissionMonthDayManager.SaveData();
                }
                else
                {
                    MM.showToast("太阳不足");
                    Debug.Log("太阳不足");
                }
                break;

            case "Close":
                // CallName holds a transition to return to. It is cleared after use, so a later
                // Close falls back to "GoNext".
                if ((MissionMonthDayManager.Instance.CallName != null) && (MissionMonthDayManager.Instance.CallName != string.Empty))
                {
                    Debug.Log("跳转" + MissionMonthDayManager.Instance.CallName);
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(MissionMonthDayManager.Instance.CallName, false);
                    MissionMonthDayManager.Instance.CallName = null;
                }
                else
                {
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
                }
                break;

            case "RefreshCost":
                Debug.Log("刷新");
                // A reroll costs 25 hard cash. The cash is deducted and saved before
                // MissionMonthDayManager.RefreshCost reassigns the missions whose rewards are
                // still unclaimed.
                if (GameDataBase<GameData>.Instance.PlayerHardCash >= 25)
                {
                    GameDataBase<GameData>.Instance.PlayerHardCash -= 25;
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
                    MissionMonthDayManager.Instance.RefreshCost();
                }
                else
                {
                    MM.showToast("钻石不足,请充值!");
                    // When the balance is short, a shop purchase starts instead: item 2003 below 5
                    // hard cash, otherwise item 2000. For example, a balance of 3 opens 2003 and a
                    // balance of 20 opens 2000.
                    if (GameDataBase<GameData>.Instance.PlayerHardCash < 5)
                    {
                        MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(2003);
                    }
                    else
                    {
                        MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(2000);
                    }
                }
                break;
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
