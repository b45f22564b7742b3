// Stand-in for the Unity engine's ControllerColliderHit (plain values, see README).
namespace UnityEngine
{
	public class ControllerColliderHit
	{
		// Settable so that a test can build the hit it hands to OnControllerColliderHit.
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
	}
}
