using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The interface texts, by file and id. A file is Resources/Localization/NAME.xml:
/// &lt;Texts&gt;&lt;Text id="..."&gt;text&lt;/Text&gt;...&lt;/Texts&gt;. A file is read the first time it
/// is loaded or a text of it is asked for. Numeric ids are the ids written as numbers.
/// </summary>
public class GUI3DLocalization
{
	public const string Folder = "Localization/";
	public const string MissingText = "!BAD_TEXT!";

	private static GUI3DLocalization instance;

	private readonly Dictionary<string, Dictionary<string, string>> files = new Dictionary<string, Dictionary<string, string>>();

	public static GUI3DLocalization Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GUI3DLocalization();
			}
			return instance;
		}
	}

	/// <summary>
	/// Reads a file of texts (once); a missing file holds no texts.
	/// </summary>
	public void Load(string file)
	{
		if (file == null || files.ContainsKey(file))
		{
			return;
		}
		Dictionary<string, string> texts = new Dictionary<string, string>();
		files[file] = texts;
		TextAsset asset = Resources.Load(Folder + file, typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			Debug.Log("GUI3DLocalization: no texts for " + file);
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		foreach (XmlNode node in doc.DocumentElement.ChildNodes)
		{
			XmlElement element = node as XmlElement;
			if (element != null && element.HasAttribute("id"))
			{
				texts[element.GetAttribute("id")] = element.InnerText;
			}
		}
	}

	/// <summary>
	/// The text with that id in that file, or defaultText when there is none.
	/// </summary>
	public string GetText(string file, string id, string defaultText)
	{
		Load(file);
		string text;
		if (file != null && id != null && files[file].TryGetValue(id, out text))
		{
			return text;
		}
		return defaultText;
	}

	public string GetText(string file, string id)
	{
		return GetText(file, id, MissingText);
	}

	public string GetText(string file, int id, string defaultText)
	{
		return GetText(file, id.ToString(), defaultText);
	}

	public string GetText(string file, int id)
	{
		return GetText(file, id.ToString(), MissingText);
	}
}
