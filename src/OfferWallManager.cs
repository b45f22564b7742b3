/*
 * Holds the offer-wall reward flow. OnSuccess stores a positive amount in count and dispatches an
 * OfferWallEarnCurrencyEvent. OnSpendSuccess later adds count to hard cash, shows the reward popup
 * and clears count. ShowOfferWall only shows a no-internet error popup, and SpendTapPoints opens a
 * Processing popup that the success and error handlers close.
 */
using UnityEngine;

public class OfferWallManager
{
    /// <summary>
    /// A pending reward: OnSuccess(25) followed by OnSpendSuccess adds 25 once, and a second
    /// OnSpendSuccess adds nothing.
    /// </summary>
    static int count = 0;
    public static void ShowOfferWall()
    {
        GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet"));
    }

    static void OnConnectSuccess()
    {
        ShowOffers();
    }

    static void OnConnectFailed()
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "ErrorOccurred"));
    }

    /// <summary>
    /// Call this method to show the offer wall
    /// </summary>
    public static void ShowOffers()
    {
    }

    /// <summary>
    /// Call this method to earn rewards in Offer Wall for completing offers
    /// </summary>
    public static void EarnReward()
    {
        GetTapPoints();
    }

    /// <summary>
    /// Call this method to spend tap points
    /// </summary>
    public static void SpendTapPoints()
    {
        GUI3DPopupManager.Instance.ShowPopup("Processing");
        GetTapPoints();
    }

    static void GetTapPoints()
    {
    }

    /// <summary>
    /// Zero or negative values leave count unchanged and only close the current popup with Cancel.
    /// </summary>
    static void OnSuccess(int value)
    {
        if (value > 0)
        {
            count = value;
            GameEventDispatcher.Dispatch(null, new OfferWallEarnCurrencyEvent(value));
        }
        else
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel);
        }
    }

    static void OnSpendSuccess(int value)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel);

        if (count != 0)
        {
            GameDataBase<GameData>.Instance.PlayerHardCash += count;
            GUI3DPopupManager.Instance.ShowPopup("OfferWallReward", count);

            count = 0;
        }
    }

    static void OnError()
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel);
        GUI3DPopupManager.Instance.ShowPopup("Error", "Error", GUI3DLocalization.Instance.GetText("Popups", "ErrorOccurred"));
    }
}
