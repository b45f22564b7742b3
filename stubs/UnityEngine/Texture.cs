// Stand-in for the Unity engine's Texture (plain, see README).
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
