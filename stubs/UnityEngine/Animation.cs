// Stand-in for the Unity engine's legacy Animation component (plain, plays nothing, see README).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private readonly List<string> m_Queue = new List<string>();

		// Starts the named clip at once, dropping any queued ones.
		public bool Play(string animation)
		{
			m_Queue.Clear();
			m_Queue.Add(animation);
			return true;
		}

		public AnimationState PlayQueued(string animation)
		{
			m_Queue.Add(animation);
			return new AnimationState(animation);
		}
	}
}
