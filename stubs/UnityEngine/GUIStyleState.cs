// Stand-in for the Unity engine's GUIStyleState (plain values, see README).
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}
}
