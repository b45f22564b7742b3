using System;
using UnityEngine;

/// <summary>
/// The game's Facebook/Twitter client over the platform plugin (SolriZaSocial: SolnoLioSocialAndroid
/// or SolnoLioSocialiOS), forwarding the plugin's Facebook results to its own static events. On a
/// build for neither platform there is no social API: nothing is logged in, and a login or post
/// ends in its failure event. UserData is the profile saved by an earlier sign-in, or null.
/// </summary>
public class SolnoLioSocial : MonoBehaviorSingletonCreate<SolnoLioSocial>
{
	private const string facebookAppId = "REPLACE_WITH_FACEBOOK_APP_ID";

	public static event Action fbLoginDidSucceedEvent;
	public static event Action<string> fbLoginDidFailEvent;
	public static event Action fbRequestSucceededEvent;
	public static event Action<string> fbRequestFailedEvent;

	private SolriZaSocial social;
	private SocialUserData userData;

	public SocialUserData UserData
	{
		get { return userData; }
	}

	protected override void Initialize()
	{
		DontDestroyOnLoad(this);

		if (PlayerPrefs.GetInt("SocialUserDataAvailable", 0) == 1)
		{
			userData = new SocialUserData();
			userData.Load();
		}

#if UNITY_ANDROID
		social = new SolnoLioSocialAndroid();
		SolnoLioSocialAndroid.fbLoginDidSucceedEvent += OnFBLogin;
		SolnoLioSocialAndroid.fbLoginDidFailEvent += OnFBLoginFailed;
		SolnoLioSocialAndroid.fbRequestSucceededEvent += OnFBRequestSuccess;
		SolnoLioSocialAndroid.fbRequestFailedEvent += OnFBRequestFailed;
#elif UNITY_IPHONE
		social = new SolnoLioSocialiOS();
		SolnoLioSocialiOS.fbLoginDidSucceedEvent += OnFBLogin;
		SolnoLioSocialiOS.fbLoginDidFailEvent += OnFBLoginFailed;
		SolnoLioSocialiOS.fbRequestSucceededEvent += OnFBRequestSuccess;
		SolnoLioSocialiOS.fbRequestFailedEvent += OnFBRequestFailed;
#endif

		if (social != null)
		{
			social.InitFacebook(facebookAppId);
		}
	}

	public bool IsSocialApiAvailable()
	{
		return social != null;
	}

	public bool IsFacebookLoggedIn()
	{
		return social != null && social.IsLoggedIn();
	}

	public void LoginFacebook()
	{
		if (social != null)
		{
			social.LoginFacebook();
		}
		else
		{
			OnFBLoginFailed("API not available...");
		}
	}

	public void PostFacebookMessage(string message, string caption, string description, string name, string picture, string link)
	{
		if (social != null)
		{
			social.PostMessage(message, caption, description, name, picture, link);
		}
		else
		{
			OnFBRequestFailed("API not available...");
		}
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
}
