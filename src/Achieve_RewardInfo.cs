/*
 * Maps one achievement reward from XML attributes: an id, a name and the points it requires.
 */
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("items")]
public class Achieve_RewardInfo
{
	
	/// <summary>
	/// The property names leave out the reward part that the bound attribute names carry.
	/// </summary>
	[XmlAttribute("achieve_reward_id")]
	public int achieve_id { get; set; }

	[XmlAttribute("achieve_reward_name")]
	public string achieve_name { get; set; }
	
	[XmlAttribute("achieve_reward_need_points")]
	public int need_points { get; set; }

}
