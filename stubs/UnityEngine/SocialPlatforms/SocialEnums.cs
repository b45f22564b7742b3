// Stand-in for the Unity engine's SocialPlatforms enum UserState (see README).
namespace UnityEngine.SocialPlatforms
{
	public enum UserState
	{
		Offline
	}
}
