// Stand-in for the Google+ plugin's GooglePlusManager (plain, see README): never logged in; requests fail at once.
using System;
using Prime31;

public class GooglePlusManager : SocialPluginManager<GooglePlusManager>
{
	public static event Action logoutDidSucceedEvent;
	public static event Action<string> logoutDidFailEvent;
	// Handlers take the game's SocialUserData / SocialUserFriend[]; never raised, nobody logs in.
	public static PluginEvent requestUserDataSucceededEvent;
	public static PluginEvent requestUserFriendsSucceededEvent;

	public static void Logout()
	{
		if (logoutDidSucceedEvent != null)
			logoutDidSucceedEvent();
	}

	public static void RetrieveUserInfo()
	{
		FailRequest();
	}

	public static void RetrieveFriendsInfo()
	{
		FailRequest();
	}
}
