// Stand-in for the Unity engine's immediate-mode GUI (plain: draws nothing, no clicks, see README).
namespace UnityEngine
{
	public class GUI
	{
		private static readonly GUISkin s_Skin = new GUISkin();

		public static Color color { get; set; } = Color.white;

		public static GUISkin skin
		{
			get { return s_Skin; }
		}

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void Label(Rect position, string text)
		{
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		// No typing reaches it: the text comes back unchanged.
		public static string TextField(Rect position, string text)
		{
			return text;
		}

		public static string TextArea(Rect position, string text)
		{
			return text;
		}
	}
}
