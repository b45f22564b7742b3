// Stand-in for the Unity engine's ControllerColliderHit (plain values, see README).
namespace UnityEngine
{
	public class ControllerColliderHit
	{
		public Collider collider { get; }
		public Vector3 point { get; }
	}
}
