/*
 * Holds one daily mission definition deserialized from XML attributes. It has an id, a name, an
 * explanation and one parameter string, then three parallel au, ag and cu groups, each with a
 * float parameter value, integer points and a float price.
 */
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("items")]
public class Daily_MissionInfo
{

	[XmlAttribute("mission_id")]
	public int Mission_Id { get; set; }

	[XmlAttribute("mission_name")]
	public string Mission_Name { get; set; }

	[XmlAttribute("mission_explain")]
	public string Mission_explain { get; set; }

	/// <summary>
	/// Unlike AchieveInfo, this single parameter string serves all three au, ag and cu groups.
	/// </summary>
	[XmlAttribute("mission_para")]
	public string Mission_Para { get; set; }

	[XmlAttribute("mission_para_value_au")]
	public float mission_para_value_au { get; set; }

	[XmlAttribute("mission_points_au")]
	public int mission_points_au { get; set; }
	
	[XmlAttribute("mission_price_au")]
	public float mission_price_au { get; set; }

	[XmlAttribute("mission_para_value_ag")]
	public float mission_para_value_ag { get; set; }

	[XmlAttribute("mission_points_ag")]
	public int mission_points_ag { get; set; }
	
	[XmlAttribute("mission_price_ag")]
	public float mission_price_ag { get; set; }

	[XmlAttribute("mission_para_value_cu")]
	public float mission_para_value_cu { get; set; }

	[XmlAttribute("mission_points_cu")]
	public int mission_points_cu { get; set; }
	
	[XmlAttribute("mission_price_cu")]
	public float mission_price_cu { get; set; }

}
