// Stand-in for the Unity engine's RuntimeAnimatorController (plain asset, see README).
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}
}
