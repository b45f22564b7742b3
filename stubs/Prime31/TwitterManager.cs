// Stand-in for the Prime31 social networking plugin's TwitterManager (plain, see README): never logged in; requests fail at once.
using System;

public class TwitterManager
{
	private const string NotLoggedIn = "not logged in";

	public static event Action loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	public static void Init(string consumerKey, string consumerSecret)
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

	public static void UpdateStatus(string status)
	{
		if (requestFailedEvent != null)
			requestFailedEvent(NotLoggedIn);
	}
}
