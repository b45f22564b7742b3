// Stand-in for the Unity engine's Animator (plain: animates nothing, see README).
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value)
		{
		}

		public void SetFloat(string name, float value)
		{
		}

		public void SetInteger(string name, int value)
		{
		}
	}
}
