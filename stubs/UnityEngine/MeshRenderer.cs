// Stand-in for the Unity engine's MeshRenderer (plain, see README).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
