// Stand-in for the Unity engine's Gradient (real evaluation, see README).
namespace UnityEngine
{
	public class Gradient
	{
		// A new gradient is opaque white from start to end, as in Unity.
		private GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		private GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientColorKey[] colorKeys
		{
			get { return (GradientColorKey[])m_ColorKeys.Clone(); }
			set
			{
				m_ColorKeys = (GradientColorKey[])value.Clone();
				System.Array.Sort(m_ColorKeys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public GradientAlphaKey[] alphaKeys
		{
			get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
			set
			{
				m_AlphaKeys = (GradientAlphaKey[])value.Clone();
				System.Array.Sort(m_AlphaKeys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}

		// Colour and alpha each blended linearly between their nearest keys.
		public Color Evaluate(float time)
		{
			Color c = Color.white;
			int n = m_ColorKeys.Length;
			if (n > 0)
			{
				if (time <= m_ColorKeys[0].time)
				{
					c = m_ColorKeys[0].color;
				}
				else if (time >= m_ColorKeys[n - 1].time)
				{
					c = m_ColorKeys[n - 1].color;
				}
				else
				{
					int i = 0;
					while (time >= m_ColorKeys[i + 1].time)
					{
						i++;
					}
					GradientColorKey k0 = m_ColorKeys[i];
					GradientColorKey k1 = m_ColorKeys[i + 1];
					c = Color.Lerp(k0.color, k1.color, (time - k0.time) / (k1.time - k0.time));
				}
			}
			float alpha = 1f;
			n = m_AlphaKeys.Length;
			if (n > 0)
			{
				if (time <= m_AlphaKeys[0].time)
				{
					alpha = m_AlphaKeys[0].alpha;
				}
				else if (time >= m_AlphaKeys[n - 1].time)
				{
					alpha = m_AlphaKeys[n - 1].alpha;
				}
				else
				{
					int i = 0;
					while (time >= m_AlphaKeys[i + 1].time)
					{
						i++;
					}
					GradientAlphaKey k0 = m_AlphaKeys[i];
					GradientAlphaKey k1 = m_AlphaKeys[i + 1];
					alpha = Mathf.Lerp(k0.alpha, k1.alpha, (time - k0.time) / (k1.time - k0.time));
				}
			}
			c.a = alpha;
			return c;
		}
	}
}
