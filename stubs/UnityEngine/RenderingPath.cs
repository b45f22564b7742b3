// Stand-in for the Unity engine's RenderingPath (see README).
namespace UnityEngine
{
	public enum RenderingPath
	{
		UsePlayerSettings = -1,
		VertexLit = 0,
		Forward = 1
	}
}
