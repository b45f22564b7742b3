// Stand-in for the Unity engine's AnimationCurve (real evaluation, see README).
namespace UnityEngine
{
	public class AnimationCurve
	{
		private Keyframe[] m_Keys;

		// The callers give the keys in time order.
		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = keys;
		}

		// Hermite curve through the keys with flat tangents (a Keyframe(time, value) has them);
		// held flat before the first key and after the last.
		public float Evaluate(float time)
		{
			if (time <= m_Keys[0].time)
			{
				return m_Keys[0].value;
			}
			Keyframe last = m_Keys[m_Keys.Length - 1];
			if (time >= last.time)
			{
				return last.value;
			}
			int i = 0;
			while (time >= m_Keys[i + 1].time)
			{
				i++;
			}
			Keyframe k0 = m_Keys[i];
			Keyframe k1 = m_Keys[i + 1];
			float s = (time - k0.time) / (k1.time - k0.time);
			float h01 = -2f * s * s * s + 3f * s * s;
			return (1f - h01) * k0.value + h01 * k1.value;
		}
	}
}
