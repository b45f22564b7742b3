// Stand-in for the Unity engine's Keyframe (plain values, see README).
namespace UnityEngine
{
	public struct Keyframe
	{
		private float m_Time;
		private float m_Value;

		public Keyframe(float time, float value)
		{
			m_Time = time;
			m_Value = value;
		}

		public float time { get { return m_Time; } }
		public float value { get { return m_Value; } }
	}
}
