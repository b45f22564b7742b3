/*
 * Opens the current challenge screen when the button is released and checks pass. OnRelease shows
 * an error popup when there is no internet or social login cannot be used, and otherwise calls
 * ShowMob only if already logged in. ShowMob runs the "GoMob" transition when a current challenge
 * exists, a "NextMobIn" popup when only a next date is known, and a "NoMobAvailable" popup
 * otherwise.
 */
using UnityEngine;
using System;

public class QueryMobsButton : MonoBehaviour
{
	private GUI3DInteractiveObject button;

	private void OnEnable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DInteractiveObject>();
		}
		button.ReleaseEvent += OnRelease;
	}
	
	private void OnDisable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DInteractiveObject>();
		}
		button.ReleaseEvent -= OnRelease;
	}

	public void OnRelease(GUI3DOnReleaseEvent evt)
	{
		// When not logged in and both checks pass, the release does nothing.
		bool loggedIn = SocialUtils.IsSocialLoggedIn();
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet", "!BAD_TEXT!"));
		}
		else if (!SocialUtils.CanLogIn())
		{
			GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoSocialAPI", "!BAD_TEXT!"));
		}
		else
		{
			if (loggedIn)
			{
				this.ShowMob();
			}
		}
	}

	private void OnAuth(bool res)
	{
		// The open popup is closed with a No result before the login outcome is checked.
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		if (res && SocialUtils.IsSocialLoggedIn())
		{
			this.ShowMob();
		}
	}

	private void OnSocialLogin(GUI3DPopupManager.PopupResult res)
	{
		if (res == GUI3DPopupManager.PopupResult.Yes)
		{
			if (SocialUtils.IsSocialLoggedIn())
			{
				this.ShowMob();
			}
		}
	}

	private void ShowMob()
	{
		FredMobData mobData = null;
		if (StartupInfoManager.StartupInfo != null)
		{
			mobData = StartupInfoManager.StartupInfo.mobCurrent;
		}

		if (mobData != null)
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMob", false);
		}
		else if (StartupInfoManager.StartupInfo != null && StartupInfoManager.StartupInfo.nextMobDate != DateTime.MinValue)
		{
			GUI3DPopupManager.Instance.ShowPopup("NextMobIn");
		}
		else
		{
			GUI3DPopupManager.Instance.ShowPopup("NoMobAvailable");
		}
	}
}
