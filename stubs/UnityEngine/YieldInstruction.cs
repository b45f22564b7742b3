// Stand-in for the Unity engine's YieldInstruction (plain, see README): the base of what a
// coroutine may yield to wait.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
