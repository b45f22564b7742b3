/*
 * iOS implementation of SolriZaSocial whose Twitter and Facebook methods do nothing, so no service
 * is contacted on this platform. Both login checks always return false. The static events and
 * relay handlers repeat the shape of the Android class, and each handler raises its event only
 * when that event has subscribers.
 */
using System;
using UnityEngine;

public class SolnoLioSocialiOS : SolriZaSocial {
	public SolnoLioSocialiOS ()
	{
		
	}
	
	#region SolriZaSocial implementation
	/// <summary>
	/// These events belong to this class, so subscribing to them does not deliver the events of the
	/// same names on the Android class.
	/// </summary>
	public static event Action loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action requestSucceededEvent;
	public static event Action<string> requestFailedEvent;
	
	public void InitTwitter (string consumerKey, string consumerSecret)
	{
		
	}
	
	public bool IsTwitterLoggedIn ()
	{
		// Always false, whatever has been called before.
		return false;
	}
	
	public void ShowTwitterOauthLoginDialog ()
	{
		
	}
	
	public void LogoutTwitter ()
	{
		
	}
	
	public void PostTwitterStatusUpdate (string status)
	{
		
	}
	
	private void OnTwitterLogin()
	{
		// Raising an event that has no subscribers would throw, hence the null check.
		if (loginDidSucceedEvent != null)
			loginDidSucceedEvent();
	}
	
	private void OnTwitterLoginFailed(string error)
	{
		if (loginDidFailEvent != null)
			loginDidFailEvent(error);
	}
	
	private void OnTwitterPost()
	{
		Debug.Log("SolnoLioSocialiOS: OnTwitterPost");
		if (requestSucceededEvent != null)
			requestSucceededEvent();
	}
	
	private void OnTwitterPostFailed(string error)
	{
		if (requestFailedEvent != null)
			requestFailedEvent(error);
	}
	
	public static event Action fbLoginDidSucceedEvent;
	public static event Action<string> fbLoginDidFailEvent;
	public static event Action fbRequestSucceededEvent;
	public static event Action<string> fbRequestFailedEvent;
	public static event Action<SocialUserData> fbRequestUserDataSucceededEvent;
	public static event Action<SocialUserFriend[]> fbRequestUserFriendsSucceededEvent;
	
	public void InitFacebook (string applicationId)
	{

	}
	
	public bool IsLoggedIn ()
	{
		// Always false, consistent with LoginFacebook doing nothing.
		return false;
	}
	
	public void ExtendFacebookAccessToken ()
	{
		
	}
	
	public void LoginFacebook ()
	{
		
	}
	
	public void LogoutFacebook ()
	{
		
	}
	
	public void PostMessage (string msg, string caption, string description, string name, string picture, string link)
	{
		
	}

	public void RetrieveUserInfo ()
	{
		
	}
	
	public void RetrieveUserFriends ()
	{
		
	}

	private void OnFBLogin()
	{
		if (fbLoginDidSucceedEvent != null)
			fbLoginDidSucceedEvent();
	}
	
	private void OnFBLoginFailed(string error)
	{
		if (fbLoginDidFailEvent != null)
			fbLoginDidFailEvent(error);
	}
	
	private void OnFBRequestSuccess()
	{
		if (fbRequestSucceededEvent != null)
			fbRequestSucceededEvent();
	}
	
	private void OnFBRequestFailed(string error)
	{
		if (fbRequestFailedEvent != null)
			fbRequestFailedEvent(error);
	}
	
	private void OnRequestFBUserDataSucceededEvent(SocialUserData data)
	{
		if (fbRequestUserDataSucceededEvent != null)
			fbRequestUserDataSucceededEvent(data);
	}
	
	private void OnRequestFBUserFriendsSucceededEvent(SocialUserFriend[] friends)
	{
		Debug.Log("SOLNOLIO IOS");
		// The received friends array is passed on as it is.
		if (fbRequestUserFriendsSucceededEvent != null)
			fbRequestUserFriendsSucceededEvent(friends);
	}
	#endregion
}
