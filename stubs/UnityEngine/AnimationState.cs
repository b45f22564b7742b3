// Stand-in for the Unity engine's AnimationState (plain, see README).
namespace UnityEngine
{
	public class AnimationState
	{
	}
}
