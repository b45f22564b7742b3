// Stand-in for the Unity engine's AnimationState (plain, see README).
namespace UnityEngine
{
	public class AnimationState
	{
		public AnimationState(string name)
		{
			this.name = name;
		}

		public string name { get; set; }
	}
}
