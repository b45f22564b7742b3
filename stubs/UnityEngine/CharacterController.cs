// Stand-in for the Unity engine's CharacterController (plain: moves without colliding, see README).
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		// Nothing is in the way in the plain world: the whole move is made.
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			return CollisionFlags.None;
		}
	}
}
