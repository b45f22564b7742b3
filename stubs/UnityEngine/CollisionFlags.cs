// Stand-in for the Unity engine's CollisionFlags (see README).
namespace UnityEngine
{
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1
	}
}
