/*
 * Signs the user in through Social.localUser when the attached button is released, and loads the
 * LoginSocial localization table in Awake for its messages. On success it shows a Processing
 * popup, replaces PlayerAccount.GameData with a freshly loaded FF_GameData and syncs it. When the
 * sync reports back, the shop items are refreshed and the main menu level is loaded, whatever the
 * result. A failed login shows a localized error popup.
 */
using UnityEngine;


public class LoginSocialButton : MonoBehaviour
{
	private GUI3DButton button;
	
	private void Awake()
	{
		GUI3DLocalization.Instance.Load("LoginSocial");
	}
	
	private void OnEnable()
	{
		if (this.button == null)
			this.button = GetComponent<GUI3DButton>();
		
		this.button.ReleaseEvent += OnRelease;
	}
	
	private void OnDisable()
	{
		if (this.button == null)
			this.button = GetComponent<GUI3DButton>();
		
		this.button.ReleaseEvent -= OnRelease;
	}
	
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		Social.localUser.Authenticate(OnLogin);
	}
	
	#region login
	
	private void OnLogin(bool res)
	{
		if (res)
		{
			OnLoginSuccess();
		}
		else
		{
			OnLoginFailed("");
		}
	}
	
	private void OnLoginSuccess()
	{
		Debug.Log("Login Success...");
		
		// The cast expects the active platform's local user to be a GPSUser.
		OnRequestSuccess(((GPSUser)Social.localUser).UserData);
	}
	
	private void OnLoginFailed(string obj)
	{
		Debug.Log("Login Failed: "+obj);
		
		GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("LoginSocial", "CouldntLoginGooglePlus", "!BAD_TEXT!"));
	}
	
	private void OnRequestSuccess(SocialUserData obj)
	{
		Debug.Log("OnRequestSuccess...");
		
		GUI3DPopupManager.Instance.ShowPopup("Processing");
	
		PlayerAccount.GameData = new FF_GameData();
		PlayerAccount.GameData.Load();
		PlayerAccount.GameData.Sync(OnSync);
	}
	
	private void OnSync(bool res)
	{
		MonoBehaviorSingletonCreate<Shop>.Instance.RefreshItems();
		
		Loader.LoadLevel(Loader.GetMainMenuLevelName());
	}
	
	private void OnReadData(bool res, string data)
	{
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
	}
	
	private void OnRequestFailed(string obj)
	{
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		
		GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("LoginSocial", "CouldntRequestUserInfo", "!BAD_TEXT!"));
	}
	
	#endregion

}
