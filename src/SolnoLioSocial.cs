using System;
using UnityEngine;

/// <summary>
/// The game's Facebook/Twitter client. This build has no social API: nothing is logged in, and a
/// login or post ends in its failure event. UserData is the profile saved by an earlier sign-in,
/// or null.
/// </summary>
public class SolnoLioSocial : MonoBehaviorSingletonCreate<SolnoLioSocial>
{
	public static event Action fbLoginDidSucceedEvent;
	public static event Action<string> fbLoginDidFailEvent;
	public static event Action fbRequestSucceededEvent;
	public static event Action<string> fbRequestFailedEvent;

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
	}

	public bool IsSocialApiAvailable()
	{
		return false;
	}

	public bool IsFacebookLoggedIn()
	{
		return false;
	}

	public void LoginFacebook()
	{
		OnFBLoginFailed("API not available...");
	}

	public void PostFacebookMessage(string message, string caption, string description, string name, string picture, string link)
	{
		OnFBRequestFailed("API not available...");
	}

	private void OnFBLoginFailed(string error)
	{
		if (fbLoginDidFailEvent != null)
			fbLoginDidFailEvent(error);
	}

	private void OnFBRequestFailed(string error)
	{
		if (fbRequestFailedEvent != null)
			fbRequestFailedEvent(error);
	}
}
