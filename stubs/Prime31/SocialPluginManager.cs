// Stand-in for what the Prime31 social plugins' managers (FacebookManager, TwitterManager,
// GooglePlusManager) share (plain, see README): never logged in; a login or request fails at once.
using System;

public class SocialPluginManager<T>
{
	private const string NotLoggedIn = "not logged in";

	public static event Action loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<string> requestFailedEvent;

	public static bool IsLoggedIn()
	{
		return false;
	}

	public static void Login()
	{
		if (loginDidFailEvent != null)
			loginDidFailEvent(NotLoggedIn);
	}

	protected static void FailRequest()
	{
		if (requestFailedEvent != null)
			requestFailedEvent(NotLoggedIn);
	}
}
