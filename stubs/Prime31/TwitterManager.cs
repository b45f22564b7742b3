// Stand-in for the Prime31 social networking plugin's TwitterManager (plain, see README): never logged in; requests fail at once.
using System;

public class TwitterManager : SocialPluginManager<TwitterManager>
{
	public static event Action requestSucceededEvent;

	public static void Init(string consumerKey, string consumerSecret)
	{
	}

	public static void Logout()
	{
	}

	public static void UpdateStatus(string status)
	{
		FailRequest();
	}
}
