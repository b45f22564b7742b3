/*
 * Drives the social login popup. Closing it with Yes authenticates the local user. On success it
 * shows a processing popup and creates, loads and syncs a new FF_GameData, then refreshes the shop
 * and loads the main menu level. A failed login shows a localized error popup.
 */
using UnityEngine;

public class SocialLoginPopup : MonoBehaviour
{
    private GUI3DPopup popup;

    private void Awake()
    {
        GUI3DLocalization.Instance.Load("LoginSocial");
    }

    private void OnEnable()
    {
        // The popup component is fetched lazily. The close handler is added on each enable and
        // removed on each disable, which keeps a single subscription at a time.
        if (popup == null)
        {
            popup = GetComponent<GUI3DPopup>();
        }
        popup.CloseEvent += OnClose;
    }

    private void OnDisable()
    {
        if (popup == null)
        {
            popup = GetComponent<GUI3DPopup>();
        }
        popup.CloseEvent -= OnClose;
    }

    private void OnClose(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
			Social.localUser.Authenticate(OnAuth);
        }
    }

	private void OnAuth(bool res)
	{
		if(res)
		{
			OnLoginSuccess();
		}
		else
		{
			OnLoginFailed(string.Empty);
		}
	}
	
    private void OnLoginSuccess()
    {
        Debug.Log("Login Success...");
        // Casts the local user to GPSUser to read UserData, so the active social platform must
        // supply GPSUser objects.
        OnRequestSuccess(((GPSUser)Social.localUser).UserData);
    }

    private void OnLoginFailed(string obj)
    {
        Debug.Log("Login Failed: " + obj);
        GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("LoginSocial", "CouldntLoginGooglePlus"));
    }

    private void OnRequestSuccess(SocialUserData obj)
    {
        GUI3DPopupManager.Instance.ShowPopup("Processing");
        PlayerAccount.GameData = new FF_GameData();
        PlayerAccount.GameData.Load();
        PlayerAccount.GameData.Sync(this.OnSync);
    }

    private void OnSync(bool res)
    {
        MonoBehaviorSingletonCreate<Shop>.Instance.RefreshItems();
        Loader.LoadLevel(Loader.GetMainMenuLevelName());
    }

    private void OnRequestFailed(string obj)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("LoginSocial", "CouldntRequestUserInfo"));
    }
}
