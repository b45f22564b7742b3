// Stand-in for the Prime31 social networking plugin's FacebookManager (plain, see README): never logged in; requests fail at once.
using System;
using Prime31;

public class FacebookManager : SocialPluginManager<FacebookManager>
{
	public static event Action requestSucceededEvent;
	// Handlers take the game's SocialUserData / SocialUserFriend[]; never raised, nobody logs in.
	public static PluginEvent requestUserDataSucceededEvent;
	public static PluginEvent requestUserFriendsSucceededEvent;

	public static void Init(string applicationId)
	{
	}

	public static void Logout()
	{
	}

	public static void PostMessage(string msg, string caption, string description, string name, string picture, string link)
	{
		FailRequest();
	}

	public static void RetrieveUserInfo()
	{
		FailRequest();
	}

	public static void RetrieveUserFriends()
	{
		FailRequest();
	}
}
