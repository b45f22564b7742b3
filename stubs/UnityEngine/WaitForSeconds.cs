// Stand-in for the Unity engine's WaitForSeconds (plain, see README): a coroutine waits this much
// scaled time (Time.time).
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}
}
