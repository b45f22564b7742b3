// Stand-in for the Unity engine's Matrix4x4 (plain, see README): only Gizmos.matrix takes one, and
// Gizmos draws nothing, so it holds no values.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4();
		}
	}
}
