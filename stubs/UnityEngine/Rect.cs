// Stand-in for the Unity engine's Rect (plain, see README): nothing reads a rectangle's values here.
namespace UnityEngine
{
	public struct Rect
	{
		public Rect(float left, float top, float width, float height)
		{
		}
	}
}
