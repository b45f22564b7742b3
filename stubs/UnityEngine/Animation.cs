// Stand-in for the Unity engine's legacy Animation component (plain, plays nothing, see README).
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play(string animation)
		{
			return true;
		}

		public AnimationState PlayQueued(string animation)
		{
			return new AnimationState();
		}
	}
}
