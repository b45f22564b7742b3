/*
 * Opens the pending versus matches list. Awake subscribes the click handler and deactivates the
 * button's game object, so it stays hidden until something else activates it. A click checks
 * network, then the social API, then login, and only a logged-in player reaches the list. OnAuth
 * and OnSocialLogin are callbacks that open the list after a successful sign-in.
 */
using UnityEngine;

public class VersusPendingMatchesButton : MonoBehaviour 
{
    public GUI3DButton button;

    public void Awake()
    {
        button.ClickEvent += new GUI3DInteractiveObject.OnClickEvent(OnClick);
        button.gameObject.SetActive(false);
    }
    
    private void OnClick(GUI3DOnClickEvent evt)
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
    
            ShowMatchesList();
    }

    /// <summary>
    /// Closes the current popup with No and opens the list only if the sign-in succeeded and the
    /// session reports logged in.
    /// </summary>
    private void OnAuth(bool res)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        
        if (res == true && SocialUtils.IsSocialLoggedIn() == true)
        {
            ShowMatchesList();
        }
    }
    
    void OnSocialLogin(GUI3DPopupManager.PopupResult res)
    {
        if ((res == GUI3DPopupManager.PopupResult.Yes) && SocialUtils.IsSocialLoggedIn())
        {
            ShowMatchesList();
        }
    }
    
    void ShowMatchesList()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusPendingMatchesList", false);
    }
}
