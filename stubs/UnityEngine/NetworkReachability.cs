// Stand-in for the Unity engine's NetworkReachability (plain, see README).
namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable = 0
	}
}
