/*
 * Ties a checkbox to the platform social login. Checking it with no Facebook session starts
 * authentication. On success, a processing popup shows, PlayerAccount.GameData is replaced by a
 * fresh FF_GameData, and that data is loaded and synced. The shop then refreshes and the main menu
 * reloads. Unchecking while authenticated logs out, saves the game data and reloads the main menu.
 */
using System;
using UnityEngine;

public class LoginSocialCheckbox : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		// Reflects the current sign-in state on each enable, with no separate start status.
		this.checkbox.Checked = Social.localUser.authenticated;
		this.checkbox.CheckboxChangeEvent += this.OnCheckboxChange;
	}

	private void OnDisable()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		this.checkbox.CheckboxChangeEvent -= this.OnCheckboxChange;
	}

	private void OnCheckboxChange(GUI3DOnCheckboxChangeEvent evt)
	{
		// If a Facebook session exists, a check falls to the else branch and does nothing, because
		// evt.Checked is true there.
		if (evt.Checked && !SolnoLioSocial.Instance.IsFacebookLoggedIn())
		{
			Social.localUser.Authenticate(new Action<bool>(this.OnAuth));
		}
		else
		{
			if (!evt.Checked && Social.localUser.authenticated)
			{
				((SocialAndroid)Social.Active).Logout();
				// The save happens before the main menu level loads.
				PlayerAccount.GameData.Save();
				Loader.LoadLevel(Loader.GetMainMenuLevelName());
			}
		}
	}

	private void OnAuth(bool res)
	{
		if (res)
		{
			this.OnLoginSuccess();
		}
		else
		{
			// Failed authentication gives no reason, so an empty string is logged.
			this.OnLoginFailed(string.Empty);
		}
	}

	private void OnLoginSuccess()
	{
		Debug.Log("Login Success...");
		this.OnRequestSuccess(((GPSUser)Social.localUser).UserData);
	}

	private void OnLoginFailed(string obj)
	{
		this.checkbox.Checked = false;
		Debug.Log("Login Failed: " + obj);
		GUI3DPopupManager.Instance.ShowPopup("Error", "Couldn't login to Google+...");
	}

	private void OnRequestSuccess(SocialUserData obj)
	{
		Debug.Log("Reading data...");
		GUI3DPopupManager.Instance.ShowPopup("Processing");
		// Load and Sync act on this new object, not on the previous account data.
		PlayerAccount.GameData = new FF_GameData();
		PlayerAccount.GameData.Load();
		PlayerAccount.GameData.Sync(new GameData.OnWebDataStoreRes(this.OnSync));
	}

	private void OnSync(bool res)
	{
		// Runs whatever the sync result, so the shop refresh and menu reload happen even if
		// syncing failed.
		MonoBehaviorSingletonCreate<Shop>.Instance.RefreshItems();
		Loader.LoadLevel(Loader.GetMainMenuLevelName());
	}

	private void OnRequestFailed(string obj)
	{
		GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "CouldntRequestUserInfo", "!BAD_TEXT!"));
	}

	private GUI3DCheckbox checkbox;
}
