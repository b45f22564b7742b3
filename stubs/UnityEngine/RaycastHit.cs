// Stand-in for the Unity engine's RaycastHit (plain values, see README).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; }
		public Vector3 normal { get; }
	}
}
