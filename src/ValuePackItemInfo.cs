using System;
using System.Xml.Serialization;

/// <summary>
/// One item inside a value pack, read from the item tables (&lt;value_pack_item id=".." count=".."/&gt;).
/// A count of 0 adds the item once.
/// </summary>
[Serializable]
public class ValuePackItemInfo
{
	[XmlAttribute("id")]
	public int Id {get; set;}

	[XmlAttribute("count")]
	public int Count {get; set;}
}
