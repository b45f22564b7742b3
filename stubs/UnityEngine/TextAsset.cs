// Stand-in for the Unity engine's TextAsset (plain, see README): a text file that Resources.Load
// found in the Resources folder.
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string m_Text;

		internal TextAsset(string file)
		{
			name = Path.GetFileNameWithoutExtension(file);
			m_Text = File.ReadAllText(file);
		}

		public string text
		{
			get { return m_Text; }
		}

		public override string ToString()
		{
			return m_Text;
		}
	}
}
