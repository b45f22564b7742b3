// Stand-in for the Google+ plugin's GooglePlusManager (plain, see README): never logged in; requests fail at once.
using System;
using Prime31;

public class GooglePlusManager
{
	private const string NotLoggedIn = "not logged in";

	public static event Action loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action logoutDidSucceedEvent;
	public static event Action<string> logoutDidFailEvent;
	public static event Action<string> requestFailedEvent;
	// Handlers take the game's SocialUserData / SocialUserFriend[]; never raised, nobody logs in.
	public static PluginEvent requestUserDataSucceededEvent;
	public static PluginEvent requestUserFriendsSucceededEvent;

	public static bool IsLoggedIn()
	{
		return false;
	}

	public static void Login()
	{
		if (loginDidFailEvent != null)
			loginDidFailEvent(NotLoggedIn);
	}

	public static void Logout()
	{
		if (logoutDidSucceedEvent != null)
			logoutDidSucceedEvent();
	}

	public static void RetrieveUserInfo()
	{
		if (requestFailedEvent != null)
			requestFailedEvent(NotLoggedIn);
	}

	public static void RetrieveFriendsInfo()
	{
		if (requestFailedEvent != null)
			requestFailedEvent(NotLoggedIn);
	}
}
