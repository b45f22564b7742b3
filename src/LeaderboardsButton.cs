/*
 * Opens the leaderboard or achievements UI, chosen by OpenType, once a user is signed in. When
 * offline, OnRelease cancels the button's own actions and shows an error popup. Otherwise it makes
 * SocialAndroid the active platform and authenticates, showing a Processing popup meanwhile.
 * OnAuth shows the chosen UI on success and closes the popup. If checkFacebook is set and the user
 * is already signed in, the release is left to the button's normal actions.
 */
using UnityEngine;

public class LeaderboardsButton : MonoBehaviour 
{
	public bool checkFacebook = true;
	
	public enum Tab
	{
		Leaderboards,
		Achievements,
	}
	
	public Tab OpenType = Tab.Leaderboards;
	
	private GUI3DButton button;

	private static float TIMEOUT = 1;
	private float timeCounter = 0;
	
	private bool popup = false;
	private bool tryAuth = false;
	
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
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.button.CancelActions = true;
			GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet", "!BAD_TEXT!"));
		}
		else if (!this.checkFacebook || !Social.localUser.authenticated)
		{
			this.button.CancelActions = true;
			this.tryAuth = true;
			
			// Replaces any other active platform, so the calls below go through SocialAndroid.
			if (Social.Active == null || !(Social.Active is SocialAndroid))
				Social.Active = new SocialAndroid();
			
			if (!Social.localUser.authenticated)
			{
				GUI3DPopupManager.Instance.ShowPopup("Processing");
			
				Social.localUser.Authenticate(OnAuth);
			}
			else
			{
				OnAuth(true);
			}
			
			popup = true;
			this.timeCounter = 0;
		}
	}
	
	private void OnSocialLogin(GUI3DPopupManager.PopupResult res)
	{
		if (res == GUI3DPopupManager.PopupResult.Yes)
		{
			if (Social.localUser.authenticated)
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(this.button.ExcuteTransition, false);
		}
	}

	public void OnAuth(bool success)
	{
		if (success)
		{
			PlayerPrefsWrapper.DeleteKey("DisableScoreloopAtStartup");
		}
		
		if (success && tryAuth)
		{
			if (this.OpenType == Tab.Leaderboards)
			{
				Social.ShowLeaderboardUI();
			}
			else if (this.OpenType == Tab.Achievements)
			{
				Social.ShowAchievementsUI();
			}
		}
		// tryAuth is cleared on every callback, so a later callback without a new press only
		// deletes the key and closes the popup.
		tryAuth = false;
		
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		popup = false;
	}
	
	public void Update()
	{
		// timeCounter restarts on each press; with TIMEOUT 1, the current popup is closed about
		// one second after the press even if authentication has not answered.
		this.timeCounter += Time.deltaTime;
		
		if (timeCounter > TIMEOUT && this.popup)
		{
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
			popup = false;
		}
	}
}
