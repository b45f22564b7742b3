// Stand-in for the Unity engine's Collider (plain, see README).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; }
	}
}
