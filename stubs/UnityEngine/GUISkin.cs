// Stand-in for the Unity engine's GUISkin (plain, see README).
namespace UnityEngine
{
	public class GUISkin : Object
	{
		public GUIStyle label { get; } = new GUIStyle();
	}
}
