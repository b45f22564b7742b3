/*
 * Drives the versus multiplayer setup screen. It tracks a chosen friend, difficulty and vehicle,
 * and highlights the matching buttons. On race it checks connectivity, the chosen friend and the
 * match allowance before loading the level. Awake binds the difficulty, vehicle and friend
 * selector buttons to the coming-soon popup and hides the race button. The selected friend lives
 * in static fields so it survives while the friend picker runs. Queued finished matches are shown
 * one popup at a time from Update.
 */
using UnityEngine;

public class VersusMultiplayerGUI  : MonoBehaviour
{
    public GUI3D gui3d;
    public GUI3DButton friendSelector;
    public SocialFriendDataLoader friendDataLoader;
    public GUI3DButton buttonEasy;
    public GUI3DButton buttonNormal;
    public GUI3DButton buttonHard;
    public GUI3DButton buttonSnowboard;
    public GUI3DButton buttonSnowmobile;
    public GUI3DButton buttonJetpack;
    public GUI3DButton buttonRace;
    public GUI3DButton comingSoon;
    
    private DifficultyType selectedDifficulty;
    private VehicleType selectedVehicle;
    /// <summary>
    /// Static so the choice outlives this component being disabled during the transition to the
    /// friend picker.
    /// </summary>
    private static SocialUserFriend selectedFriend = null;
    /// <summary>
    /// When true, the next qualifying OnEnable forgets selectedFriend. SetSelectedFriend and
    /// ShowSelectFriend set it to false so the selection survives one return, and OnEnable sets it
    /// back to true.
    /// </summary>
    private static bool clearSelectedFriendOnNextEnable = true;
    
    /// <summary>
    /// Stores the friend and protects it from the clearing step in the next OnEnable.
    /// </summary>
    public static void SetSelectedFriend(SocialUserFriend friend)
    {
        selectedFriend = friend;
        clearSelectedFriendOnNextEnable = false;
    }
    
    /// <summary>
    /// Queue of matches waiting for the finished-match popup; index 0 is shown first.
    /// </summary>
    private System.Collections.Generic.List<VersusMatchData> finishedMatches = new System.Collections.Generic.List<VersusMatchData>();

    public void Awake()
    {
        // force initial values
        SetVehicle(selectedVehicle);
        SetDifficulty(selectedDifficulty);
        
        buttonRace.gameObject.SetActive(false);
        comingSoon.gameObject.SetActive(true);
        
        buttonEasy.ClickEvent += OnComingSoonClick;
        buttonNormal.ClickEvent += OnComingSoonClick;
        buttonHard.ClickEvent += OnComingSoonClick;
        buttonSnowboard.ClickEvent += OnComingSoonClick;
        buttonSnowmobile.ClickEvent += OnComingSoonClick;
        buttonJetpack.ClickEvent += OnComingSoonClick;
        comingSoon.ClickEvent += OnComingSoonClick;
        friendSelector.ClickEvent += OnComingSoonClick;
    }
    
    public void OnEnable()
    {
        // Runs only while the GUI is showing and the player is logged into the social service;
        // otherwise the previous friend, flag and queue are left untouched.
        if (gui3d && gui3d.IsShowing && SocialUtils.IsSocialLoggedIn()) // force initial data on enable
        {
            // Clears the friend unless a caller set the flag to false, then re-arms the flag so
            // the following enable clears again.
            if (clearSelectedFriendOnNextEnable) selectedFriend = null;
            clearSelectedFriendOnNextEnable = true;
            
            ShowSelectedFriendInfo();

            // force initial values
            SetVehicle(selectedVehicle);
            SetDifficulty(selectedDifficulty);    
            
            finishedMatches.Clear();
        }
    }
    
    private void ShowSelectedFriendInfo()
    {
        if (selectedFriend != null)
        {
            friendDataLoader.LoadFriend(selectedFriend);
        }
        else
        {
            friendDataLoader.Clear("Select Friend");
        }
    }
    
    private void ShowNextFinishedMatch()
    {
        // Takes the oldest entry, so the list must be non-empty, which Update ensures. Remove
        // drops the first element equal to it, so a match queued twice is shown twice.
        VersusMatchData match = finishedMatches[0];
        finishedMatches.Remove(match);
        
        GUI3DPopupManager.Instance.ShowPopup("VersusFinishedMatch", new object[] { match });
    }
    
    private void ShowControls()
    {
        friendSelector.gameObject.SetActive(true);
        buttonEasy.gameObject.SetActive(true);
        buttonNormal.gameObject.SetActive(true);
        buttonHard.gameObject.SetActive(true);
        buttonSnowboard.gameObject.SetActive(true);
        buttonSnowmobile.gameObject.SetActive(true);
        buttonJetpack.gameObject.SetActive(true);
        buttonRace.gameObject.SetActive(true);
        comingSoon.gameObject.SetActive(false);
    }
    
    private void HideControls()
    {
        friendSelector.gameObject.SetActive(false);
        buttonEasy.gameObject.SetActive(false);
        buttonNormal.gameObject.SetActive(false);
        buttonHard.gameObject.SetActive(false);
        buttonSnowboard.gameObject.SetActive(false);
        buttonSnowmobile.gameObject.SetActive(false);
        buttonJetpack.gameObject.SetActive(false);
        buttonRace.gameObject.SetActive(false);
        comingSoon.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Checks run in order: network reachability, then whether the social API can log in, then
    /// whether the player is already logged in. A player who is not logged in gets no popup and
    /// nothing happens.
    /// </summary>
    private void OnFriendSelectorClick(GUI3DOnClickEvent evt)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet", "!BAD_TEXT!"));
            return;
        }
        if (SocialUtils.CanLogIn() == false)
        {
            GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoSocialAPI", "!BAD_TEXT!"));
            return;
        }
        
        if (SocialUtils.IsSocialLoggedIn() == false)
        {
            return;
        }
        
        ShowSelectFriend();
    }
    
    /// <summary>
    /// Closes the current popup with Yes. On a successful sign-in it deletes the stored preference
    /// key before opening the friend picker.
    /// </summary>
    private void OnAuth(bool res)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
        
        if (res == true)
        {
            PlayerPrefsWrapper.DeleteKey("DisableScoreloopAtStartup");
            ShowSelectFriend();
        }
    }

    private void OnComingSoonClick(GUI3DOnClickEvent evt)
    {
        string text = GUI3DLocalization.Instance.GetText("Popups", "MultiplayerComingSoon", "!BAD_TEXT!");
        string caption = GUI3DLocalization.Instance.GetText("Popups", "ComingSoon", "!BAD_TEXT!");
        GUI3DPopupManager.Instance.ShowPopup("Error", text, caption);
    }
    
    /// <summary>
    /// Opens the picker only when the player chose Yes and the login succeeded.
    /// </summary>
    void OnSocialLogin(GUI3DPopupManager.PopupResult res)
    {
        if ((res == GUI3DPopupManager.PopupResult.Yes) && SocialUtils.IsSocialLoggedIn())
        {
            ShowSelectFriend();
        }
    }
    
    void ShowSelectFriend()
    {
        // Lowered before the transition so the OnEnable that runs when this screen returns keeps
        // the friend picked there.
        clearSelectedFriendOnNextEnable = false;
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusSelectFriend", false);
    }
    
    private void OnEasyClick(GUI3DOnClickEvent evt)
    {
        SetDifficulty(DifficultyType.Easy);
    }
    
    private void OnNormalClick(GUI3DOnClickEvent evt)
    {
        SetDifficulty(DifficultyType.Normal);
    }
    
    private void OnHardClick(GUI3DOnClickEvent evt)
    {
        SetDifficulty(DifficultyType.Hard);
    }    
        
    /// <summary>
    /// The snowboard option is represented by VehicleType.None.
    /// </summary>
    private void OnSnowboardClick(GUI3DOnClickEvent evt)
    {
        SetVehicle(VehicleType.None);
    }
    
    private void OnSnowmobileClick(GUI3DOnClickEvent evt)
    {
        SetVehicle(VehicleType.Snowmobile);
    }
    
    private void OnJetpackClick(GUI3DOnClickEvent evt)
    {
        SetVehicle(VehicleType.Jetpack);
    }
    
    /// <summary>
    /// Stores the difficulty and highlights exactly one of the three difficulty buttons; a value
    /// matching none of them leaves all three unhighlighted.
    /// </summary>
    private void SetDifficulty(DifficultyType diff)
    {
        selectedDifficulty = diff;

        SetButtonSelectedImage(buttonEasy, diff == DifficultyType.Easy);
        SetButtonSelectedImage(buttonNormal, diff == DifficultyType.Normal);
        SetButtonSelectedImage(buttonHard, diff == DifficultyType.Hard);
    }
    
    private void SetVehicle(VehicleType vehicle)
    {
        selectedVehicle = vehicle;
        
        SetButtonSelectedImage(buttonSnowboard, vehicle == VehicleType.None);
        SetButtonSelectedImage(buttonSnowmobile, vehicle == VehicleType.Snowmobile);
        SetButtonSelectedImage(buttonJetpack, vehicle == VehicleType.Jetpack);
    }
    
    /// <summary>
    /// Selected buttons get the Background_Hard skin and unselected ones get Background_Nightmare,
    /// both from the Mission_Icons group.
    /// </summary>
    private void SetButtonSelectedImage(GUI3DButton button, bool selected)
    {
        if (selected) button.RefreshMaterial("Mission_Icons", "Background_Hard");
        else button.RefreshMaterial("Mission_Icons", "Background_Nightmare");
    }
    
    /// <summary>
    /// Checks run in order: network, friend chosen, then match allowance. With no free matches and
    /// fewer gems than one match costs (for example 0 matches, 3 gems, cost 5), shop item 2000 is
    /// offered. With no free matches but enough gems, a confirmation to spend gems is shown.
    /// Otherwise the race starts directly.
    /// </summary>
    private void OnRaceClick(GUI3DOnClickEvent evt)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet", "!BAD_TEXT!"));
            return;
        }
        
        if (selectedFriend == null)
        {
            GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "SelectFriendError", "!BAD_TEXT!"), GUI3DLocalization.Instance.GetText("Popups", "NoSelectedFriend", "!BAD_TEXT!"));
            return;
        }
        
        if (PlayerAccount.GameData.AvailableMultiplayerMatchesCount <= 0 &&
            PlayerAccount.GameData.PlayerHardCash < PlayerAccount.GameData.MultiplayerMatchCostInGems)
        {
            ItemInfo item = Shop.Instance.GetItem(2000);
            MarketItemInfo marketItem = (MarketItemInfo)item;
            string text = GUI3DLocalization.Instance.GetText("Popups", "BuySomeFor", "!BAD_TEXT!");
            // The localized text takes the pack count as {0} and the local price as {1}.
            text = string.Format(text, marketItem.PackCount, marketItem.LocalCurrencyPrice);
            
            GUI3DPopupManager.Instance.ShowPopup("NotEnoughHardCash", text, new GUI3DPopupManager.OnCloseCallback(OnCloseNotEnoughMoney));
        }
        else if (PlayerAccount.GameData.AvailableMultiplayerMatchesCount <= 0)
        {
            string caption = GUI3DLocalization.Instance.GetText("Popups", "ChallengeAFriend", "!BAD_TEXT!");
            string message = GUI3DLocalization.Instance.GetText("Popups", "SpendGemsToRaceFriend", "!BAD_TEXT!");
            // The gem cost fills {0} and the daily match limit fills {1}.
            message = string.Format(message, PlayerAccount.GameData.MultiplayerMatchCostInGems, PlayerAccount.GameData.MaxMultiplayerMatchesPerDay);
            
            GUI3DPopupManager.Instance.ShowPopup("Confirm", message, caption, GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Hard_Cash_Icon"), new GUI3DPopupManager.OnCloseCallback(OnConfirmRaceClose));
        }
        else
        {
            GoToRace();
        }
    }
    
    public void OnConfirmRaceClose(GUI3DPopupManager.PopupResult res)
    {
        if (res == GUI3DPopupManager.PopupResult.Yes)
        {
            GoToRace();
        }
    }
    
    /// <summary>
    /// Looks up the race for the current vehicle and difficulty; if none exists nothing happens.
    /// Otherwise the match is recorded for the selected friend, menu music fades out and the game
    /// scene loads.
    /// </summary>
    private void GoToRace()
    {
        VersusMultiplayerData versusData = MonoBehaviorSingleton<VersusListManager>.Instance.GetMultiplayerByVehicleAndDifficulty(selectedVehicle, selectedDifficulty);
        if (versusData != null)
        {
            LevelStartPreferences.SelectVersusMultiplayerSendMatch(versusData, selectedFriend);
            MonoBehaviorSingleton<MainMenuMusicMgr>.Instance.FadeOut(0.35f);
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadInGame", false);
        }
    }
    
    /// <summary>
    /// On Yes, shows the processing popup and buys item 2000; OnPurchase closes that popup.
    /// </summary>
    private void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            GUI3DPopupManager.Instance.ShowPopup("Processing");
            Shop.Instance.Purchase(2000, new ShopBase<Shop>.OnPurchase(OnPurchase));
        }
    }
    
    /// <summary>
    /// After a successful purchase, OnRaceClick runs again with a null event so every check repeats
    /// against the new balance. A failure replaces the store's error text with a generic localized
    /// message.
    /// </summary>
    private void OnPurchase(ShopBase<Shop>.PurchaseResult res, string error)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        if (res == ShopBase<Shop>.PurchaseResult.Ok)
        {
            OnRaceClick(null);
        }
        else
        {
            error = GUI3DLocalization.Instance.GetText("Popups", "CouldntCompleteOperation", "!BAD_TEXT!");
            GUI3DPopupManager.Instance.ShowPopup("Error", error, "Error");
        }
    }
    
    /// <summary>
    /// Shows at most one finished match per frame and only when no popup is open, so queued matches
    /// appear one after another as each popup closes.
    /// </summary>
    public void Update()
    {
        if (finishedMatches.Count > 0)
        {
            if (GUI3DPopupManager.Instance.CurrentPopup == null)
            {
                ShowNextFinishedMatch();
            }
        }
    }
}
