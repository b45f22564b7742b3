// Stand-in for the Unity engine's GUIText (plain: holds its text, see README).
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}
}
