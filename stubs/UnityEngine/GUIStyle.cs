// Stand-in for the Unity engine's GUIStyle (plain values, see README).
namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
	}
}
