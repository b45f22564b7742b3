/*
 * Maps one daily mission reward from XML attributes: id, name and required points.
 */
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("items")]
public class Daily_Mission_RewardInfo
{
	
	[XmlAttribute("mission_reward_id")]
	public int Mission_Reward_Id { get; set; }

	[XmlAttribute("mission_reward_name")]
	public string Mission_Reward_Name { get; set; }
	
	/// <summary>
	/// Required points are held as a string, while Achieve_RewardInfo uses an integer.
	/// </summary>
	[XmlAttribute("mission_reward_need_points")]
	public string Mission_Reward_Need_Points { get; set; }

}
