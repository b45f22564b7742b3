using UnityEngine;
using System;
public class SolnoLioProductInfo
{
    public string Id;
	public string Price;
    public string Title;
    public string Description;
    public string CurrencySymbol;
}
public class SolnoLioGP : MonoBehaviorSingleton<SolnoLioGP>
{
    public static event System.Action scoreSyncSucceededEvent;
    public static event System.Action loginSucceded;

    private SocialUserData userData;
    private string gpId;
    
    private SolriZaGooglePlus solnolioGP;

    SolnoLioGooglePlus.OnRetrieveUserInfoSuccess onRetrieveUserInfo;
    SolnoLioGooglePlus.OnLoginSuccess onLoginSuccess;
    SolnoLioGooglePlus.OnLoginError onLoginError;
    SolnoLioGooglePlus.OnLogoutSuccess onLogoutSuccess;

    bool tryToLogin;

    public SocialUserData UserData
    {
        get { return userData; }
    }

    public string GooglePlusId
    {
        get { return gpId; }
    }

    protected override void Initialize()
    {
        DontDestroyOnLoad(this);

        //we load the user data first
        if (PlayerPrefs.GetInt("SocialUserDataAvailable", 0) == 1)
        {
            UnityEngine.Debug.Log("SolnoLioGP.Load Facebook UserData");
            userData = new SocialUserData();
            userData.Load();
        }
        else
        {
            UnityEngine.Debug.Log("SolnoLioGP. Cannot find SocialUserDataAvailable");
            userData = null;
        }

#if UNITY_ANDROID
        solnolioGP = new SolnoLioGooglePlusAndroid();
#endif

        if (solnolioGP != null)
        {
            tryToLogin = PlayerPrefsWrapper.GetInt("LoginGP", 0) == 0 ? false : true;

            if (tryToLogin)
            {
                if (!IsLoggedIn())
                {
                    solnolioGP.Login(OnLoginSuccess, null);
                }
                else
                {
                    //Highscore synchronization if it is not the first time
                    if (PlayerPrefs.GetInt("SocialUserDataAvailable", 0) == 1)
                    {
                        SynchronizeFacebookScore();
                    }
                }
            }

            gpId = GamePlayer.FacebookPlayerId;
        }
    }
    
    public void Login(SolnoLioGooglePlus.OnLoginSuccess onSuccess,SolnoLioGooglePlus.OnLoginError onError)
    {
        if (solnolioGP != null)
        {
            this.onLoginSuccess = onSuccess;
            this.onLoginError = onError;
            solnolioGP.Login(OnLoginSuccess, OnLoginError);
        }
        else
        {
            if (onError != null)
                onError("API not available...");
        }
    }
    
    public void Logout(SolnoLioGooglePlus.OnLogoutSuccess onSuccess, SolnoLioGooglePlus.OnLogoutError onError)
    {
        if (solnolioGP != null)
        {
            this.onLogoutSuccess = onSuccess;
            solnolioGP.Logout(OnLogoutSuccess, onError);
        }
        else
        {
            if (onError != null)
                onError("API not available...");
        }
    }

    public bool IsLoggedIn()
    {
        if (solnolioGP != null)
        {
            return solnolioGP.IsLoggedIn();
        }
        else
            return false;
    }

    public void RetrieveUserInfo(SolnoLioGooglePlus.OnRetrieveUserInfoSuccess onSuccess,SolnoLioGooglePlus.OnRetrieveUserInfoError onError)
    {
        if (solnolioGP != null)
        {
            this.onRetrieveUserInfo = onSuccess;
            solnolioGP.RetrieveUserInfo(OnRetrieveUserInfoSuccess, onError);
        }
        else
        {
            if (onError != null)
                onError("API not available...");
        }
    }
    
    public void RetrieveFriendsInfo(SolnoLioGooglePlus.OnRetrieveFriendsInfoSuccess onSuccess,SolnoLioGooglePlus.OnRetrieveFriendsInfoError onError)
    {
        if (solnolioGP != null)
        {
            solnolioGP.RetrieveFriendsInfo(onSuccess, onError);
        }
        else
        {
            if (onError != null)
                onError("API not available...");
        }
    }

    private void OnLoginSuccess()
    {
        if (PlayerPrefs.GetInt("SocialUserDataAvailable", 0) == 1)
        {
            SynchronizeFacebookScore();
        }
        if (onLoginSuccess != null)
            onLoginSuccess();

        tryToLogin = true;
        PlayerPrefsWrapper.SetInt("LoginGP", 1);
        if (loginSucceded != null) loginSucceded(); 
    }

    private void OnLoginError(string error)
    {
        PlayerPrefsWrapper.SetInt("LoginGP", 0);
        tryToLogin = false;
        if (onLoginError != null)
            onLoginError(error);
    }

    private void OnLogoutSuccess()
    {
        PlayerPrefsWrapper.SetInt("LoginGP", 0);
        if (onLogoutSuccess != null)
            onLogoutSuccess();
    }

    private void OnRetrieveUserInfoSuccess(SocialUserData data)
    {
        gpId = data.Id;

        // Add or update user info
        SolnoLioPlayerInfoManager.Instance.AddPlayerInfo(data.Id, UnityEngine.SystemInfo.deviceUniqueIdentifier, data.Name, data.Username, data.Gender.ToLower() == "male", data.Birthday, data.Email, data.Location, data.LocationId);
        
        // Create player and set info
        GamePlayer.PlayerId = gpId;

        if (data.Username != string.Empty && data.Username != null)
        {
            GamePlayer.PlayerName = data.Username;
        }
        else
        {
            GamePlayer.PlayerName = data.Name;
        }

        GamePlayer.FacebookPlayerId = gpId;
        GamePlayer.PlayerPicture = data.Picture;
        SynchronizeFacebookScore();

        //store the user data
        userData = data;
        userData.Save();
        PlayerPrefs.SetInt("SocialUserDataAvailable", 1);

        if (onRetrieveUserInfo != null)
        {
            onRetrieveUserInfo(userData);
        }

        //Update information in Playnomics
        PlaynomicsManager.SendUserInfo(userData);
    }

    private void SynchronizeFacebookScore()
    {
        LeaderboardManager.Instance.GetScoreById(GamePlayer.FacebookPlayerId, "score", OnPlayerScoreLoaded);
    }

    private void OnPlayerScoreLoaded(bool finishOk, int score)
    {
        if (finishOk)
        {
            GameDataBase<GameData>.Instance.Highscore = score;
            if (scoreSyncSucceededEvent != null) scoreSyncSucceededEvent();
        }
    }
}

public class SolnoLioGooglePlusAndroid : SolriZaGooglePlus
{
    SolnoLioGooglePlus.OnLoginSuccess onLoginSuccess;
    SolnoLioGooglePlus.OnLoginError onLoginError;
    SolnoLioGooglePlus.OnLogoutSuccess onLogoutSuccess;
    SolnoLioGooglePlus.OnLogoutError onLogoutError;
    SolnoLioGooglePlus.OnRetrieveUserInfoSuccess onRetrieveUserInfoSuccess;
    SolnoLioGooglePlus.OnRetrieveUserInfoError onRetrieveUserInfoError;
    SolnoLioGooglePlus.OnRetrieveFriendsInfoSuccess onRetrieveFriendsInfoSuccess;
    SolnoLioGooglePlus.OnRetrieveFriendsInfoError onRetrieveFriendsInfoError;

    public void Login(SolnoLioGooglePlus.OnLoginSuccess onSuccess, SolnoLioGooglePlus.OnLoginError onError)
    {
        this.onLoginSuccess = onSuccess;
        this.onLoginError = onError;

        GooglePlusManager.loginDidSucceedEvent += OnLoginSuccess;
        GooglePlusManager.loginDidFailEvent += OnLoginError;

        GooglePlusManager.Login();
    }

    public void Logout(SolnoLioGooglePlus.OnLogoutSuccess onSuccess, SolnoLioGooglePlus.OnLogoutError onError)
    {
        this.onLogoutSuccess = onSuccess;
        this.onLogoutError = onError;

        GooglePlusManager.logoutDidSucceedEvent += OnLogoutSuccess;
        GooglePlusManager.logoutDidFailEvent += OnLogoutError;

        GooglePlusManager.Logout();
    }

    public bool IsLoggedIn()
    {
        return GooglePlusManager.IsLoggedIn();
    }

    public void RetrieveUserInfo(SolnoLioGooglePlus.OnRetrieveUserInfoSuccess onSuccess, SolnoLioGooglePlus.OnRetrieveUserInfoError onError)
    {
        this.onRetrieveUserInfoSuccess = onSuccess;
        this.onRetrieveUserInfoError = onError;

        GooglePlusManager.requestUserDataSucceededEvent += OnRetrieveUserInfoSuccess;
        GooglePlusManager.requestFailedEvent += OnRetrieveUserInfoError;

        GooglePlusManager.RetrieveUserInfo();
    }

    public void RetrieveFriendsInfo(SolnoLioGooglePlus.OnRetrieveFriendsInfoSuccess onSuccess, SolnoLioGooglePlus.OnRetrieveFriendsInfoError onError)
    {
        this.onRetrieveFriendsInfoSuccess = onSuccess;
        this.onRetrieveFriendsInfoError = onError;

        if (GooglePlusManager.IsLoggedIn())
        {
            GooglePlusManager.requestUserFriendsSucceededEvent += OnRetrieveFriendsInfoSuccess;
            GooglePlusManager.requestFailedEvent += OnRetrieveFriendsInfoError;

            GooglePlusManager.RetrieveFriendsInfo();
        }
        else
        {
            if (onError!= null)
                onError("Google Plus not logged in");
        }
    }

    private void OnLoginSuccess()
    {
        GooglePlusManager.loginDidSucceedEvent -= OnLoginSuccess;
        GooglePlusManager.loginDidFailEvent -= OnLoginError;

        if (onLoginSuccess != null)
            onLoginSuccess();
    }

    private void OnLoginError(string error)
    {
        GooglePlusManager.loginDidSucceedEvent -= OnLoginSuccess;
        GooglePlusManager.loginDidFailEvent -= OnLoginError;

        if (onLoginError != null)
            onLoginError(error);
    }

    private void OnLogoutSuccess()
    {
        GooglePlusManager.logoutDidSucceedEvent -= OnLogoutSuccess;
        GooglePlusManager.logoutDidFailEvent -= OnLogoutError;

        if (onLogoutSuccess != null)
            onLogoutSuccess();
    }

    private void OnLogoutError(string error)
    {
        GooglePlusManager.logoutDidSucceedEvent -= OnLogoutSuccess;
        GooglePlusManager.logoutDidFailEvent -= OnLogoutError;

        if (onLogoutError!= null)
            onLogoutError(error);
    }
    
    private void OnRetrieveUserInfoSuccess(SocialUserData userData)
    {
        GooglePlusManager.requestUserDataSucceededEvent -= OnRetrieveUserInfoSuccess;
        GooglePlusManager.requestFailedEvent -= OnRetrieveUserInfoError;

        if (onRetrieveUserInfoSuccess != null)
            onRetrieveUserInfoSuccess(userData);
    }

    private void OnRetrieveUserInfoError(string error)
    {
        GooglePlusManager.requestUserDataSucceededEvent -= OnRetrieveUserInfoSuccess;
        GooglePlusManager.requestFailedEvent -= OnRetrieveUserInfoError;

        if (onRetrieveUserInfoError != null)
            onRetrieveUserInfoError(error);
    }

    private void OnRetrieveFriendsInfoSuccess(SocialUserFriend[] friends)
    {
        GooglePlusManager.requestUserFriendsSucceededEvent -= OnRetrieveFriendsInfoSuccess;
        GooglePlusManager.requestFailedEvent -= OnRetrieveFriendsInfoError;

        if (onRetrieveFriendsInfoSuccess != null)
            onRetrieveFriendsInfoSuccess(friends);
    }

    private void OnRetrieveFriendsInfoError(string error)
    {
        GooglePlusManager.requestUserFriendsSucceededEvent -= OnRetrieveFriendsInfoSuccess;
        GooglePlusManager.requestFailedEvent -= OnRetrieveFriendsInfoError;

        if (onRetrieveFriendsInfoError != null)
            onRetrieveFriendsInfoError(error);
    }
}
