// Stand-in for the Unity engine's Space (plain, see README).
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
