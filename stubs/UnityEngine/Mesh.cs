// Stand-in for the Unity engine's Mesh (plain values, see README).
namespace UnityEngine
{
	public class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];

		public Vector3[] vertices
		{
			set { m_Vertices = value; }
		}

		public int vertexCount
		{
			get { return m_Vertices.Length; }
		}

		public Color32[] colors32 { get; set; }

		public Bounds bounds { get; }
	}
}
