// Stand-in for the Unity engine's Resources (plain, see README): loads from the folder Resources
// beside the running assembly. A table there (.xml) comes back as a TextAsset;
// a prefab is the original that the scene builder put in Host.Prefabs under its path; no art is
// shipped, so a texture asked for by type is a blank placeholder and anything else is null.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object prefab;
			if (Host.Prefabs.TryGetValue(path, out prefab) && prefab != null && systemTypeInstance.IsInstanceOfType(prefab))
			{
				return prefab;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
			{
				return new TextAsset(file);
			}
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance))
			{
				Texture2D placeholder = new Texture2D(2, 2);
				placeholder.name = Path.GetFileName(path);
				return placeholder;
			}
			return null;
		}
	}
}
