using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads a data table from Resources: the TextAsset at the path holds an XML
/// &lt;itemslist&gt;&lt;items&gt;&lt;item .../&gt;&lt;/items&gt;&lt;/itemslist&gt; document, read through
/// ItemsListInfo&lt;T&gt; with the XmlAttribute names of T. Returns null when the file is missing.
/// </summary>
public static class ItemsLoader
{
	public static T[] Load<T>(string file)
	{
		TextAsset asset = Resources.Load(file) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("[ItemsLoader] Missing table: " + file);
			return null;
		}

		XmlSerializer serializer = new XmlSerializer(typeof(ItemsListInfo<T>));
		using (StringReader reader = new StringReader(asset.text))
		{
			ItemsListInfo<T> list = (ItemsListInfo<T>)serializer.Deserialize(reader);
			return list.Items;
		}
	}
}
