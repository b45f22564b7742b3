// Stand-in for the Unity engine's GUILayout (plain: draws nothing, no clicks, see README).
namespace UnityEngine
{
	public class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return false;
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			return text;
		}
	}
}
