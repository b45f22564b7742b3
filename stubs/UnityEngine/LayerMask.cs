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

		private int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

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

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}
	}
}
