// Stand-in for the Unity engine's WaitForEndOfFrame (plain, see README): a coroutine goes on at
// the end of the frame, after LateUpdate.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
