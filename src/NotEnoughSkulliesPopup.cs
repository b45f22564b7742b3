/*
 * Runs the popup shown when the player lacks soft cash. On enable it reads the shortfall and a
 * target item or mission from the popup Params, then fills in its hard-cash price. A Yes close
 * spends hard cash and then either skips the mission or credits soft cash and buys the item. If
 * hard cash is short, it shows a toast and waits for MissionMonthDayManager's CallBackEvent. That
 * callback buys a cash pack and then retries the same close path.
 */
using UnityEngine;

public class NotEnoughSkulliesPopup : MonoBehaviour
{
    public GUI3DText PriceSkullies;
    public GUI3DText PriceDiamond;

    private GUI3DPopup popup;
    /// <summary>
    /// The soft cash the player is short, from Params[0]. price is its cost in hard cash as
    /// computed by Shop.
    /// </summary>
    private int skulliesToBuy;
    private int price;
    private ItemInfo itemToBuy;
    private Mission skipMission;
    private MissionGUI missionGUI;
    private GUI3DButton skipMissionButton;

    /// <summary>
    /// Clears the previous target first, so a reopen whose Params[1] is neither type acts on
    /// neither an item nor a mission.
    /// </summary>
    private void OnEnable()
    {
        itemToBuy = null;
        skipMission = null;

        if (popup == null)
            popup = GetComponent<GUI3DPopup>();

        if (popup != null)
        {
            var value = popup.Params;
            // Params needs at least two entries; with fewer, the labels and price keep their old
            // values, but the close handler is still attached.
            if (value != null && value.Length > 1)
            {
                // Params[0] must be a boxed int, because the unboxing cast throws for any other
                // type, including long or float.
                skulliesToBuy = (int)value[0];

                if (value[1] is ItemInfo)
                    itemToBuy = (ItemInfo)value[1];
                else if (value[1] is Mission)
                    skipMission = (Mission)value[1];

                // missionGUI and skipMissionButton are not cleared above, so they keep earlier
                // values when Params is shorter. Params[3] is not read.
                if (value.Length > 2 && value[2] is MissionGUI)
                    missionGUI = (MissionGUI)value[2];

                if (value.Length > 4 && value[4] is GUI3DButton)
                    skipMissionButton = (GUI3DButton)value[4];

                price = Shop.Instance.SoftCashPriceInHardCash(skulliesToBuy);

                if (PriceSkullies != null)
                {
                    string priceText = GUI3DLocalization.Instance.GetText("Popups", 1);
                    // Shows price times the soft-cash-per-hard-cash rate. For example, a price of
                    // 4 at a rate of 100 displays 400, which can differ from skulliesToBuy.
                    priceText = priceText.Replace("{ammount}", StringUtil.FormatNumbers(price * Shop.Instance.SoftCashPerOneHardCash));
                    PriceSkullies.Text = priceText;
                }

                if (PriceDiamond != null)
                {
                    string priceText = GUI3DLocalization.Instance.GetText("Popups", 151);
                    priceText = priceText.Replace("{ammount}", StringUtil.FormatNumbers(price));
                    PriceDiamond.Text = priceText;
                }
            }

            // Added on every enable and removed in OnDisable, so each enable/disable pair leaves
            // exactly one handler.
            popup.CloseEvent += OnClose;
        }
    }

    private void OnDisable()
    {
        if (popup == null)
            popup = GetComponent<GUI3DPopup>();

        if (popup != null)
            popup.CloseEvent -= OnClose;
    }

    private void OnClose(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            if (Shop.Instance.CheckToBuySoftCashWithHardCash(skulliesToBuy))
            {
                // Hard cash changes without an event here; the single SendPlayerHardCashEvent at
                // the end reports it after the soft-cash changes below.
                GameDataBase<GameData>.Instance.SetPlayerHardCashWithoutEvent(GameDataBase<GameData>.Instance.PlayerHardCash - Shop.Instance.SoftCashPriceInHardCash(skulliesToBuy));               

                if (skipMission != null)
                {
                    Debug.Log("购买成功777777物品id:" + (skulliesToBuy + GameDataBase<GameData>.Instance.PlayerSoftCash));
                    MM.onEvent("3", "" + (skulliesToBuy + GameDataBase<GameData>.Instance.PlayerSoftCash), "" + (skulliesToBuy + GameDataBase<GameData>.Instance.PlayerSoftCash), "", "");
                    // Skipping a mission sets soft cash to 0 rather than adding the bought amount.
                    // The figure logged and reported is the shortfall plus the balance before the
                    // reset.
                    GameDataBase<GameData>.Instance.SetPlayerSoftCashWithoutEvent(0);
                    skipMission.SkipMission();

                    if (missionGUI != null)
                        missionGUI.UpdateMission(skipMission);

                    if (skipMissionButton != null)
                        skipMissionButton.SetVisible(false);

                    MissionsManager.Instance.SaveMissionsStateToGameData();
                }
                else if (itemToBuy != null)
                {
                    // Credits the bought soft cash, price times rate, before Shop.Purchase is
                    // called on the item.
                    GameDataBase<GameData>.Instance.SetPlayerSoftCashWithoutEvent(GameDataBase<GameData>.Instance.PlayerSoftCash + Shop.Instance.SoftCashPriceInHardCash(skulliesToBuy) * Shop.Instance.SoftCashPerOneHardCash);

                    if (Shop.Instance.Purchase(itemToBuy.Id))
                    {
                        Debug.Log("购买成功55555555555物品id:" + itemToBuy.Id + "         物品价格：" + Shop.Instance.GetItemPrice(itemToBuy));

                        print(itemToBuy.specialSkillId + "..................");
                        int count = Shop.Instance.GetItemUpgrades(itemToBuy.specialSkillId);
                        print(count + ".........................." + Shop.Instance.GetItemUpgradeVal(itemToBuy.specialSkillId, 100));
                        // Adds specialSkillUpgradeNo to the Upgrades of the item named by
                        // specialSkillId, then records that item's upgrades and count in GameData.
                        // The print lines show the values before and after.
                        Shop.Instance.GetItem(itemToBuy.specialSkillId).Upgrades += itemToBuy.specialSkillUpgradeNo;
                        GameDataBase<GameData>.Instance.PurchaseItem(itemToBuy.specialSkillId, Shop.Instance.GetItem(itemToBuy.specialSkillId).Upgrades, Shop.Instance.GetItem(itemToBuy.specialSkillId).Count);
                        count = Shop.Instance.GetItemUpgrades(itemToBuy.specialSkillId);
                        print(count + ".........................." + Shop.Instance.GetItemUpgradeVal(itemToBuy.specialSkillId, 100));
                        MM.onEvent("3", "" + itemToBuy.Id, "" + Shop.Instance.GetItemPrice(itemToBuy), "", "");
                        // Equip is tried before Select, and each only runs once Purchased is true.
                        if (itemToBuy.Equippable && itemToBuy.Purchased)
                            Shop.Instance.Equip(itemToBuy);
                        else if (itemToBuy.Selectable && itemToBuy.Purchased)
                            Shop.Instance.Select(itemToBuy);
                    }
                }

                GameDataBase<GameData>.Instance.SendPlayerHardCashEvent();
            }
            else               
            {
                // Arms MissionMonthDayManager with the current real time and isDelay, then waits
                // for its CallBackEvent to run OnCloseNotEnoughMoney.
                MM.showToast("钻石不够请购买!");
                MissionMonthDayManager.Instance.realTime = Time.realtimeSinceStartup;
                MissionMonthDayManager.Instance.isDelay = true;
                MissionMonthDayManager.Instance.CallBackEvent += OnCloseNotEnoughMoney;                
            }
        }
    }
    private void DelayBuy()
    {
        OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult.Yes);
    }
    /// <summary>
    /// Unsubscribes itself first, so each subscription made in OnClose handles a single callback.
    /// </summary>
    private void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {
        MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            bool hasPurchase = false;
            var items = Shop.Instance.GetItemsByType("cash");
            // Picks a cash pack by hard-cash price: 1 to 20 buys items[0], while up to 50, up to
            // 130 and anything above all buy items[3]. A price of 0 or less falls into the
            // up-to-50 branch. GetItemsByType("cash") must return at least four items; for
            // example, price 35 buys items[3].
            if (price > 0 && price <= 20)
            {
                Debug.Log("购买商城 》" + items[0].Id);
                MM.onEvent("2", "pushshop" + 20, "", "", "");
                if (Shop.Instance.Purchase(items[0].Id))
                    hasPurchase = true;
            }
            else if (price <= 50)
            {
                Debug.Log("购买商城 》" + items[1].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");
                if (Shop.Instance.Purchase(items[3].Id))
                    hasPurchase = true;
            }
            else if (price <= 130)
            {
                Debug.Log("购买商城 》" + items[2].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");
                if (Shop.Instance.Purchase(items[3].Id))
                    hasPurchase = true;
            }
            else
            {
                Debug.Log("购买商城 》" + items[3].Id);
                MM.onEvent("2", "pushshop" + 288, "", "", "");
                if (Shop.Instance.Purchase(items[3].Id))
                    hasPurchase = true;
            }
            // A successful pack purchase reruns OnClose(Yes). If hard cash is still short, the
            // toast and subscription happen again.
            if (hasPurchase)
            {
                OnClose(GUI3DPopupManager.PopupResult.Yes);
            }
        }
    }
}
