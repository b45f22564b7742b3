/*
 * One level's configuration row, read by XmlSerializer from attributes on an "items" element. Each
 * property maps to the attribute of the same name. Properties typed as enums are matched by enum
 * member name, so attribute text must match a member exactly.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("items")]
public class LevelDataInfo
{
    [XmlAttribute("Id")]
    public int Id { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("Length")]
    public float Length { get; set; }

    [XmlAttribute("Description")]
    public string Description { get; set; }

    [XmlAttribute("Remark1")]
    public string Remark1 { get; set; }

    [XmlAttribute("Remark2")]
    public string Remark2 { get; set; }

    [XmlAttribute("IconName")]
    public string IconName { get; set; }

    /// <summary>
    /// Unlock rules come in pairs. Each Id attribute picks a condition kind, and the matching Data
    /// attribute holds the value that condition needs.
    /// </summary>
    [XmlAttribute("UnlockCondition1Id")]
    public DeblockNeed UnlockCondition1Id { get; set; }

    [XmlAttribute("UnlockCondition1Data")]
    public int UnlockCondition1Data { get; set; }

    [XmlAttribute("UnlockCondition2Id")]
    public DeblockNeed UnlockCondition2Id { get; set; }

    [XmlAttribute("UnlockCondition2Data")]
    public int UnlockCondition2Data { get; set; }

    /// <summary>
    /// The condition that ends a play of this level, with its value in EndConditionData.
    /// </summary>
    [XmlAttribute("EndConditionId")]
    public EndConditionIdS EndConditionId { get; set; }

    [XmlAttribute("EndConditionData")]
    public float EndConditionData { get; set; }

    /// <summary>
    /// Three star thresholds follow. Each pairs a DataIds kind with a float target value.
    /// </summary>
    [XmlAttribute("OneStarId")]
    public DataIds OneStarId { get; set; }

    [XmlAttribute("OneStarData")]
    public float OneStarData { get; set; }

    [XmlAttribute("TwoStarsId")]
    public DataIds TwoStarsId { get; set; }

    [XmlAttribute("TwoStarsData")]
    public float TwoStarsData { get; set; }

    [XmlAttribute("ThreeStarsId")]
    public DataIds ThreeStarsId { get; set; }

    [XmlAttribute("ThreeStarsData")]
    public float ThreeStarsData { get; set; }

    /// <summary>
    /// Two optional special conditions follow. They use the same Id and Data pairing as the stars.
    /// </summary>
    [XmlAttribute("SpecialCondition1Id")]
    public DataIds SpecialCondition1Id { get; set; }

    [XmlAttribute("SpecialCondition1Data")]
    public float SpecialCondition1Data { get; set; }
    
    [XmlAttribute("SpecialCondition2Id")]
    public DataIds SpecialCondition2Id { get; set; }

    [XmlAttribute("SpecialCondition2Data")]
    public float SpecialCondition2Data { get; set; }

    /// <summary>
    /// Coin rewards are given per star and per special condition, as whole numbers.
    /// </summary>
    [XmlAttribute("OneStarRewardCoins")]
    public int OneStarRewardCoins { get; set; }

    [XmlAttribute("TwoStarRewardCoins")]
    public int TwoStarRewardCoins { get; set; }

    [XmlAttribute("ThreeStarRewardCoins")]
    public int ThreeStarRewardCoins { get; set; }

    [XmlAttribute("SpecialCondition1RewardCoins")]
    public int SpecialCondition1RewardCoins { get; set; }

    [XmlAttribute("SpecialCondition2RewardCoins")]
    public int SpecialCondition2RewardCoins { get; set; }

    /// <summary>
    /// Item rewards are integer id and amount pairs. A separate pair of slots exists for VIP
    /// rewards.
    /// </summary>
    [XmlAttribute("PropReward1Id")]
    public int PropReward1Id { get; set; }

    [XmlAttribute("PropReward1Data")]
    public int PropReward1Data { get; set; }

    [XmlAttribute("PropReward2Id")]
    public int PropReward2Id { get; set; }

    [XmlAttribute("PropReward2Data")]
    public int PropReward2Data { get; set; }

    [XmlAttribute("VipPropReward1Id")]
    public int VipPropReward1Id { get; set; }

    [XmlAttribute("VipPropReward1Data")]
    public int VipPropReward1Data { get; set; }

    [XmlAttribute("VipPropReward2Id")]
    public int VipPropReward2Id { get; set; }

    [XmlAttribute("VipPropReward2Data")]
    public int VipPropReward2Data { get; set; }

    /// <summary>
    /// The scene, stamina cost, difficulty and weather settings for the level.
    /// </summary>
    [XmlAttribute("SceneId")]
    public string SceneId { get; set; }

    [XmlAttribute("Strength")]
    public int Strength { get; set; }

    [XmlAttribute("Difficulty")]
    public float Difficulty { get; set; }

    [XmlAttribute("WeatherType")]
    public WeatherType WeatherType { get; set; }

    [XmlAttribute("WeatherLevel")]
    public int WeatherLevel { get; set; }
}
