// Stand-in for the Unity engine's WWW (plain: reaches no network, ends at once in an error, see README).
namespace UnityEngine
{
	public class WWW
	{
		public WWW(string url)
		{
		}

		public bool isDone
		{
			get { return true; }
		}

		public string error
		{
			get { return "No network: WWW reaches nothing here"; }
		}

		public string text
		{
			get { return string.Empty; }
		}

		public Texture2D textureNonReadable
		{
			get { return null; }
		}
	}
}
