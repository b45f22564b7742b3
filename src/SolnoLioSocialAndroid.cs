/*
 * Android implementation of SolriZaSocial that forwards Twitter and Facebook calls to
 * TwitterManager and FacebookManager and relays their results. The init methods attach private
 * handlers to the managers' events. Each handler re-raises its result on a matching static event
 * of this class, so listeners subscribe to the class rather than to an instance. InitTwitter or
 * InitFacebook has to run before that service's results are relayed.
 */
using System;
using UnityEngine;

public class SolnoLioSocialAndroid : SolriZaSocial {
	public SolnoLioSocialAndroid ()
	{
		
	}
	
	#region SolriZaSocial implementation
	/// <summary>
	/// Static events are shared by all instances, so a result relayed through any instance reaches
	/// every subscriber.
	/// </summary>
	public static event Action loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	public void InitTwitter (string consumerKey, string consumerSecret)
	{
		TwitterManager.loginDidFailEvent 	+= OnTwitterLoginFailed;
		TwitterManager.loginDidSucceedEvent += OnTwitterLogin;
		TwitterManager.requestFailedEvent 	+= OnTwitterPostFailed;
		TwitterManager.requestSucceededEvent+= OnTwitterPost;

		Debug.Log("Twitter init");
		TwitterManager.Init (consumerKey, consumerSecret);
	}

	public bool IsTwitterLoggedIn ()
	{
		return TwitterManager.IsLoggedIn();
	}

	public void ShowTwitterOauthLoginDialog ()
	{
		TwitterManager.Login();
	}

	public void LogoutTwitter ()
	{
		TwitterManager.Logout();
	}

	public void PostTwitterStatusUpdate (string status)
	{
		TwitterManager.UpdateStatus(status);
	}

	private void OnTwitterLogin()
	{
		// The null check is needed because raising an event that has no subscribers would throw a
		// NullReferenceException.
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
		if (requestSucceededEvent != null)
			requestSucceededEvent();
	}
	
	private void OnTwitterPostFailed(string error)
	{
		if (requestFailedEvent != null)
			requestFailedEvent(error);
	}

	/// <summary>
	/// Facebook results are relayed on their own set of static events, separate from the Twitter
	/// ones above.
	/// </summary>
	public static event Action fbLoginDidSucceedEvent;
	public static event Action<string> fbLoginDidFailEvent;
	public static event Action fbRequestSucceededEvent;
	public static event Action<string> fbRequestFailedEvent;
	public static event Action<SocialUserData> fbRequestUserDataSucceededEvent;
	public static event Action<SocialUserFriend[]> fbRequestUserFriendsSucceededEvent;

	public void InitFacebook (string applicationId)
	{
		// Removing the first five handlers before adding them keeps each of those registered once
		// even if InitFacebook runs more than once. Removing a handler that was never added does
		// nothing.
		FacebookManager.loginDidFailEvent 	-= OnFBLoginFailed;
		FacebookManager.loginDidSucceedEvent -= OnFBLogin;
		FacebookManager.requestFailedEvent 	-= OnFBRequestFailed;
		FacebookManager.requestSucceededEvent -= OnFBRequestSuccess;
		FacebookManager.requestUserDataSucceededEvent -= OnRequestFBUserDataSucceededEvent;

		FacebookManager.loginDidFailEvent 	+= OnFBLoginFailed;
		FacebookManager.loginDidSucceedEvent += OnFBLogin;
		FacebookManager.requestFailedEvent 	+= OnFBRequestFailed;
		FacebookManager.requestSucceededEvent += OnFBRequestSuccess;
		FacebookManager.requestUserDataSucceededEvent += OnRequestFBUserDataSucceededEvent;
		FacebookManager.requestUserFriendsSucceededEvent += OnRequestFBUserFriendsSucceededEvent;

		FacebookManager.Init(applicationId);
	}

	public bool IsLoggedIn ()
	{
		return FacebookManager.IsLoggedIn();
	}

	public void ExtendFacebookAccessToken ()
	{

	}

	public void LoginFacebook ()
	{
		FacebookManager.Login();
	}

	public void LogoutFacebook ()
	{
		FacebookManager.Logout();
	}

	/// <summary>
	/// All six strings go to FacebookManager.PostMessage unchanged and in the same order.
	/// </summary>
	public void PostMessage (string msg, string caption, string description, string name, string picture, string link)
	{
		FacebookManager.PostMessage(msg, caption, description, name, picture, link);
	}

	/// <summary>
	/// The user data arrives later through OnRequestFBUserDataSucceededEvent and is re-raised on
	/// fbRequestUserDataSucceededEvent.
	/// </summary>
	public void RetrieveUserInfo ()
	{
		FacebookManager.RetrieveUserInfo();
	}
	
	/// <summary>
	/// The friends arrive through OnRequestFBUserFriendsSucceededEvent, which InitFacebook must
	/// have attached, and are relayed on fbRequestUserFriendsSucceededEvent.
	/// </summary>
	public void RetrieveUserFriends ()
	{
		FacebookManager.RetrieveUserFriends();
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

	private void OnRequestFBUserFriendsSucceededEvent(SocialUserFriend[] data)
	{
		if (fbRequestUserFriendsSucceededEvent != null)
			fbRequestUserFriendsSucceededEvent(data);
	}

	#endregion
}
