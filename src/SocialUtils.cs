using UnityEngine;

/// <summary>
/// Social sign-in checks for the online features (mobs, versus). The social platform is Play
/// Games through UnityEngine.Social (SocialAndroid), which exists on Android only.
/// </summary>
public class SocialUtils
{
	public static bool CanLogIn()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static bool IsSocialLoggedIn()
	{
		return Social.localUser.authenticated;
	}
}
