// Stand-in for the Prime31 social networking plugin's FacebookManager (plain, see README): never logged in; requests fail at once.
using System;
using Prime31;

public class FacebookManager
{
	private const string NotLoggedIn = "not logged in";

	public static event Action loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action requestSucceededEvent;
	public static event Action<string> requestFailedEvent;
	// Handlers take the game's SocialUserData / SocialUserFriend[]; never raised, nobody logs in.
	public static PluginEvent requestUserDataSucceededEvent;
	public static PluginEvent requestUserFriendsSucceededEvent;

	public static void Init(string applicationId)
	{
	}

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
	}

	public static void PostMessage(string msg, string caption, string description, string name, string picture, string link)
	{
		if (requestFailedEvent != null)
			requestFailedEvent(NotLoggedIn);
	}

	public static void RetrieveUserInfo()
	{
		if (requestFailedEvent != null)
			requestFailedEvent(NotLoggedIn);
	}

	public static void RetrieveUserFriends()
	{
		if (requestFailedEvent != null)
			requestFailedEvent(NotLoggedIn);
	}
}
