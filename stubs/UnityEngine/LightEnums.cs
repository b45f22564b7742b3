// Stand-in for the Unity engine's LightType and LightRenderMode (see README).
namespace UnityEngine
{
	public enum LightType
	{
		Point = 2
	}

	public enum LightRenderMode
	{
		Auto = 0,
		ForceVertex = 2
	}
}
