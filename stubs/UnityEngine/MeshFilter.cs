// Stand-in for the Unity engine's MeshFilter (plain, see README).
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		// The mesh of this filter; an empty one is made when there is none.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null)
				{
					sharedMesh = new Mesh();
				}
				return sharedMesh;
			}
		}
	}
}
