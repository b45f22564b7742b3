// Stand-in for the Unity engine's Bounds (plain values, see README).
namespace UnityEngine
{
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; }
		public Vector3 size { get; }
	}
}
