// Stand-in for the Unity engine's LayerMask (plain, see README).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers; a name the game asks for that is not here gets the next free
		// user layer (8 and up), so each name keeps one number for the run.
		private static readonly List<string> s_Names = new List<string>
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", ""
		};

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			int index = s_Names.IndexOf(layerName);
			if (index < 0 && s_Names.Count < 32)
			{
				s_Names.Add(layerName);
				index = s_Names.Count - 1;
			}
			return index;
		}
	}
}
