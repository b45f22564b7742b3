/*
 * Holds one level-up table row read by XmlSerializer from attributes. It carries the level id, the
 * current and needed experience, the level, score and coin bonuses, and a reward id, reward count
 * and coin reward.
 */
using System;
using System.Xml.Serialization;

[Serializable, XmlRootAttribute("items")]
public class LevelUpInfo
{
	[XmlAttribute("level_id")] public int level_id
	{
		get;
		set;
	}
	
	[XmlAttribute("exp_current")] public float exp_current
	{
		get;
		set;
	}

    [XmlAttribute("exp_need")]
    public float exp_need
    {
        get;
        set;
    }
	
	[XmlAttribute("level_bonus")] public float level_bonus
	{
		get;
		set;
	}
	
	[XmlAttribute("score_bonus")] public float score_bonus
	{
		get;
		set;
	}
	
	[XmlAttribute("coin_bonus")] public float coin_bonus
	{
		get;
		set;
	}
	
	[XmlAttribute("reward_id")] public int reward_id
	{
		get;
		set;
	}
	
	[XmlAttribute("reward_num")] public int reward_num
	{
		get;
		set;
	}

	[XmlAttribute("rewardcoin")]
	public int rewardcoin
	{
		get;
		set;
	}
}
