// Stand-in for the Unity engine's TextMesh (plain: holds its text, see README).
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; }
	}
}
