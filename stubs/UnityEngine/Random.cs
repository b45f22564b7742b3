// Stand-in for the Unity engine's Random (backed by System.Random, see README).
namespace UnityEngine
{
	public sealed class Random
	{
		// Host.Reset seeds it anew, so that a test's world plays the same each time.
		internal static System.Random s_Generator = new System.Random();

		// A number from 0 to 1.
		public static float value
		{
			get { return (float)s_Generator.NextDouble(); }
		}

		// A number from min to max.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min included, max excluded; min when the two are equal.
		public static int Range(int min, int max)
		{
			if (min < max)
			{
				return s_Generator.Next(min, max);
			}
			if (min == max)
			{
				return min;
			}
			return min - s_Generator.Next(min - max);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
					{
						return v;
					}
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = insideUnitSphere;
					if (v.sqrMagnitude > 1E-06f)
					{
						return v.normalized;
					}
				}
			}
		}
	}
}
