/*
 * Handles Play Game Services sign-in: Init subscribes three GPGManager events and starts the
 * service, Login stores the caller's callbacks and starts authentication, and each handler writes
 * the outcome to the "LoggedInGPGS" preference before calling the stored callback. Init must run
 * first, because only it subscribes the handlers.
 */
using UnityEngine;
public class SolnoLioPlayeGameServices : MonoBehaviorSingleton<SolnoLioPlayeGameServices>
{
    public delegate void OnSuccess(string val);
    public delegate void OnError(string val);
    public delegate void OnSignOut();

    OnSuccess onSuccess;
    OnError onError;
    OnSignOut onSignOut;

    public void Init(string appId)
    {
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        GPGManager.userSignedOutEvent += userSignedOutEvent;

        PlayGameServices.init(appId, true, true, true);
    }

    public bool IsLoggedIn()
    {
        // Reads the saved flag instead of asking the service, so the answer survives restarts but
        // reflects only the last event handled.
        return PlayerPrefsWrapper.GetInt("LoggedInGPGS", 0) == 1;
    }

    public GPGPlayerInfo RetrieveUserInfo()
    { 
        GPGPlayerInfo info = PlayGameServices.getLocalPlayerInfo();
        return info;
    }

    public void Login(OnSuccess onSuccess, OnError onError)
    {
        // Only one callback pair is kept, so a second Login before a result replaces the first
        // caller's callbacks.
        this.onSuccess = onSuccess;
        this.onError = onError;

        PlayGameServices.authenticate();
    }

    public void Logout()
    {
        PlayGameServices.signOut();

        // Cleared without waiting for userSignedOutEvent, so IsLoggedIn returns false at once.
        PlayerPrefsWrapper.SetInt("LoggedInGPGS", 0);
    }

    void authenticationSucceededEvent(string obj)
    {
        PlayerPrefsWrapper.SetInt("LoggedInGPGS", 1);
        if (onSuccess != null)
            onSuccess(obj);
    }

    void authenticationFailedEvent(string obj)
    {
        PlayerPrefsWrapper.SetInt("LoggedInGPGS", 0);
        if (onError != null)
            onError(obj);
    }

    void userSignedOutEvent()
    {
        PlayerPrefsWrapper.SetInt("LoggedInGPGS", 0);
        if (onSignOut != null)
            onSignOut();
    }
}
