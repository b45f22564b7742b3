// Stand-in for the Amazon GameCircle plugin's AGSProfilesClient (plain, see README): nobody is signed in, so the profile request fails at once.
using System;

public class AGSProfilesClient
{
	public static event Action<AGSProfile> PlayerAliasReceivedEvent;
	public static event Action<string> PlayerAliasFailedEvent;

	public static void RequestLocalPlayerProfile()
	{
		if (PlayerAliasFailedEvent != null)
			PlayerAliasFailedEvent("not signed in");
	}
}
