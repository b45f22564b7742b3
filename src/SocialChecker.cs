/*
 * Routes the GUI at startup and after ad or offer-wall callbacks. Start goes straight to the main
 * menu. SocialCheck sends an unauthenticated user to the social login screen at most once per
 * stored session count, and otherwise opens the main menu. A waiting-interstitial flag, timed out
 * in Update, falls back to SocialCheck. Offer-wall results pass through count, credit hard cash
 * and return to SocialCheck through OnClose.
 */
using UnityEngine;

public class SocialChecker : MonoBehaviour
{
    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
        waitingInterstitial = false;
    }

    /// <summary>
    /// On resume on iPhone with Game Center enabled, tries authentication again if the local user
    /// is not signed in.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause && ConfigParams.Instance.useGameCenter)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer && !Social.localUser.authenticated)
            {
                Social.localUser.Authenticate(OnAuth);
            }
        }
    }

    public void OnAuth(bool s)
    {

    }

    /// <summary>
    /// Opens the interstitial wait window: if no success or failure callback clears the flag within
    /// TimeOut seconds, Update falls back to SocialCheck.
    /// </summary>
    private void ShowFullScreenAd()
    {
        lastTime = Time.realtimeSinceStartup;
        waitingInterstitial = true;
    }

    private void OnFullScreenAdSucceeded()
    {
        waitingInterstitial = false;
    }

    private void OnFullScreenAdFailed()
    {
        waitingInterstitial = false;
        SocialCheck();
    }

    private void EarnReward()
    {
        GetTapPoints();
    }

    private void SpendTapPoints()
    {
        GUI3DPopupManager.Instance.ShowPopup("Processing");
        GetTapPoints();
    }

    private void GetTapPoints()
    {
    }

    /// <summary>
    /// Stores the amount for OnSpendSuccess. A nonzero amount raises the earn event, and zero
    /// closes the processing popup and continues through OnClose to SocialCheck.
    /// </summary>
    private void OnSuccess(int value)
    {
        count = value;
        if (count != 0)
        {
            GameEventDispatcher.Dispatch(null, new OfferWallEarnCurrencyEvent(value));
        }
        else
        {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel, OnClose);
        }
    }

    private void OnSpendSuccess(int value)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel);
        // With count 50, the player gains 50 hard cash, the reward popup shows 50, and count
        // resets to 0 so a later call takes the SocialCheck branch instead.
        if (count != 0)
        {
            GameDataBase<GameData>.Instance.PlayerHardCash += count;
            GUI3DPopupManager.Instance.ShowPopup("OfferWallReward", OnClose, count);
            count = 0;
        }
        else
        {
            SocialCheck();
        }
    }

    private void OnClose(GUI3DPopupManager.PopupResult res)
    {
        SocialCheck();
    }

    private void OnError()
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel);
        GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "ErrorOccurred"));
    }

    private void SocialCheck()
    {
        waitingInterstitial = false;

        // Writing the current session number here means later calls in the same session skip the
        // login prompt and go to the main menu.
        int c = PlayerPrefsWrapper.GetInt("FacebookPopupSession",-1);
        if (c != ConfigParams.Instance.sessionsCount)
        {
            PlayerPrefsWrapper.SetInt("FacebookPopupSession", ConfigParams.Instance.sessionsCount);
            if (!Social.localUser.authenticated)
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoLoginSocial", false);
            }
            else
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
            }
        }
        else
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
        }
    }

    void Update()
    {
        // realtimeSinceStartup keeps the timeout running even when Time.timeScale changes.
        if (waitingInterstitial && Time.realtimeSinceStartup - lastTime >= TimeOut)
        {
            waitingInterstitial = false;
            SocialCheck();
        }
    }

    private const float TimeOut = 5f;
    private int count;
    private bool waitingInterstitial;
    private float lastTime;
}
