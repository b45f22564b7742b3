// Stand-in for the Unity engine's Touch (plain, see README). Unity's read members; nothing feeds
// touches here (Input has none).
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; }
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
	}
}
