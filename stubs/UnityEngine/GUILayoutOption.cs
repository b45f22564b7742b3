// Stand-in for the Unity engine's GUILayoutOption (plain, see README).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
	}
}
