// Stand-in for the Unity engine's Gradient (real evaluation, see README).
namespace UnityEngine
{
	public class Gradient
	{
		// A new gradient is opaque white from start to end, as in Unity; nothing here sets its keys.
		public Color Evaluate(float time)
		{
			return Color.white;
		}
	}
}
