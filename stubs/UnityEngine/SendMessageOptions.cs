// Stand-in for the Unity engine's SendMessageOptions (plain, see README).
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
