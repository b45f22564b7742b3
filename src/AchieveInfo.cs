/*
 * Holds one achievement definition read by XmlSerializer, with every property bound to an XML
 * attribute on an element rooted as items. Besides id, name and explanation text, it carries three
 * parallel groups, au, ag and cu, and each group has a parameter string, a float value, integer
 * points and an integer coin amount.
 */
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("items")]
public class AchieveInfo
{
	[XmlAttribute("achieve_id")]
    public int achieve_id {get; set;}

    [XmlAttribute("achieve_name")]
    public string achieve_name {get; set;}

    [XmlAttribute("achieve_explain")]
    public string achieve_explain {get; set;}

    /// <summary>
    /// Each parameter string pairs with the value, points and coin attributes below that end in the
    /// same au, ag or cu suffix.
    /// </summary>
    [XmlAttribute("achieve_para_au")]
    public string achieve_para_au {get; set;}

    [XmlAttribute("achieve_para_ag")]
    public string achieve_para_ag {get; set;}

    [XmlAttribute("achieve_para_cu")]
    public string achieve_para_cu {get; set;}

    [XmlAttribute("achieve_para_au_value")]
    public float achieve_para_au_value {get; set;}

    [XmlAttribute("achieve_para_au_points")]
    public int achieve_para_au_points { get; set; }

    [XmlAttribute("achieve_para_au_coin")]
    public int achieve_para_au_coin { get; set; }

    [XmlAttribute("achieve_para_ag_value")]
    public float achieve_para_ag_value {get; set;}

    [XmlAttribute("achieve_para_ag_points")]
    public int achieve_para_ag_points { get; set; }

    [XmlAttribute("achieve_para_ag_coin")]
    public int achieve_para_ag_coin { get; set; }

    [XmlAttribute("achieve_para_cu_value")]
    public float achieve_para_cu_value {get; set;}

    [XmlAttribute("achieve_para_cu_points")]
    public int achieve_para_cu_points { get; set; }

    [XmlAttribute("achieve_para_cu_coin")]
    public int achieve_para_cu_coin { get; set; }
}
