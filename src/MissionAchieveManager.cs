/*
 * Keeps the state of the daily missions and achievements, mostly as PlayerPrefs entries that
 * outlive a session. Awake publishes the component through the static Instance. It then loads the
 * achievement tables and builds the unfinished-achievement list. Next it loads the daily mission
 * tables, compares the saved day and week stamps with the clock, and clears counters when a new
 * day or week has begun. Most counters are static properties whose setters only raise the stored
 * number, so gameplay code can keep writing its running total and the best value is kept. Each
 * finished mission or achievement is marked by a "…Fnished" key, which the unfinished lists are
 * rebuilt from and written back to.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MissionAchieveManager : MonoBehaviour
{
    #region MissionAchieveManager
    /// <summary>
    /// Assigned in Awake, so it is null until the component has woken. If several of these
    /// components exist, the last one to wake is the one every caller sees.
    /// </summary>
    public static MissionAchieveManager Instance;
    #region //TempValue
    //tempValues
    public static float GetScore;
    public static float HitEskimos;
    public static float HitPenguins;
    public static float OnAirTime;
    public static float SprintingTime;
    public static float Snowball_Time;
    public static float SnowMobileTime;
    public static float Risk_Count;
    public static float GoldWorld_Count;
    public static float GetFood;
    public static bool IsGoldWorld;
    public static bool HasJetpack;
    #endregion
    //day mission
    private Daily_MissionInfo[] daily_missioninfo;
    /// <summary>
    /// Holds the same objects as daily_missioninfo, minus those with a finished mark.
    /// GetNotFnishDailyMissions refills it and RemoveFromNotFnishedMissions shrinks it, so callers
    /// that hold this list see both changes.
    /// </summary>
    public List<Daily_MissionInfo> NotFnishDailyMissions;
    /// <summary>
    /// Daily reward table, indexed by currentDaily_mission_rewardNo and clamped in
    /// GetCurrentDailyMissionReward.
    /// </summary>
    private Daily_Mission_RewardInfo[] daily_mission_rewardinfo;
    //Achieve
    private AchieveInfo[] achieveinfos;
    /// <summary>
    /// Filled by GetNotFnishAchieve and shrunk by RemoveFromNotFnishedAchieves. It is the same list
    /// instance for the component's whole life.
    /// </summary>
    public List<AchieveInfo> NotFnishedAchieves;
    /// <summary>
    /// Achievement reward table, indexed by currentAchieve_rewardNo.
    /// </summary>
    private Achieve_RewardInfo[] achieve_rewardinfos;

    //days
    private DateTime preWeak;
    /// <summary>
    /// Set only in InitDailyMission, which runs once from Awake, then passed on to ResetData.
    /// </summary>
    private bool newDay = false;
    private bool newWeak = false;
    #region MissionAchieve ttemp save value.
    #region 当日达成成就
    /// <summary>
    /// High-water-mark pattern repeated by the properties below. The getter returns 0 when the key
    /// is missing, and the setter writes only a larger value. For example, with 120 stored, setting
    /// 100 leaves 120 and setting 150 stores 150. The only way these are lowered is ResetData
    /// writing 0 straight to PlayerPrefs.
    /// </summary>
    public static int GetCoins
    {
        get { return PlayerPrefs.GetInt("GetCoins", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("GetCoins", 0))
            {
                PlayerPrefs.SetInt("GetCoins", value);
            }
        }
    }
    /// <summary>
    /// Same raise-only pattern under its own key. ResetData sets it back to 0 on a new day.
    /// </summary>
    public static int GetCoinsLife
    {
        get { return PlayerPrefs.GetInt("GetCoinsLife", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("GetCoinsLife", 0))
            {
                PlayerPrefs.SetInt("GetCoinsLife", value);
            }
        }
    }
    /// <summary>
    /// Like the coin counters, this box count is zeroed on each new day by ResetData.
    /// </summary>
    public static int collectedMysteryBoxesAll
    {
        get { return PlayerPrefs.GetInt("collectedMysteryBoxesAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("collectedMysteryBoxesAll", 0))
            {
                PlayerPrefs.SetInt("collectedMysteryBoxesAll", value);
            }
        }
    }
    public static int collectedCoinsComboAll
    {
        get { return PlayerPrefs.GetInt("collectedCoinsComboAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("collectedCoinsComboAll", 0))
            {
                PlayerPrefs.SetInt("collectedCoinsComboAll", value);
            }
        }
    }

    public static int CollectTreasuresAll
    {
        get { return PlayerPrefs.GetInt("CollectTreasuresAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CollectTreasuresAll", 0))
            {
                PlayerPrefs.SetInt("CollectTreasuresAll", value);
            }
        }
    }
    public static int CollectTreasuresLife
    {
        get { return PlayerPrefs.GetInt("CollectTreasuresLife", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CollectTreasuresLife", 0))
            {
                PlayerPrefs.SetInt("CollectTreasuresLife", value);
            }
        }
    }
    /// <summary>
    /// The slalom counters are separate keys with the same raise-only rule, and ResetData clears
    /// all three on a new day.
    /// </summary>
    public static int NearMissSlalom2
    {
        get { return PlayerPrefs.GetInt("NearMissSlalom2", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("NearMissSlalom2", 0))
            {
                PlayerPrefs.SetInt("NearMissSlalom2", value);
            }
        }
    }
    public static int NearMissSlalom
    {
        get { return PlayerPrefs.GetInt("NearMissSlalom", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("NearMissSlalom", 0))
            {
                PlayerPrefs.SetInt("NearMissSlalom", value);
            }
        }
    }
    public static int NearMissSlalomLife
    {
        get { return PlayerPrefs.GetInt("NearMissSlalomLife", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("NearMissSlalomLife", 0))
            {
                PlayerPrefs.SetInt("NearMissSlalomLife", value);
            }
        }
    }
    /// <summary>
    /// Trap counters follow the same pattern and are cleared together on a new day.
    /// </summary>
    public static int TriggerTraps
    {
        get { return PlayerPrefs.GetInt("TriggerTraps", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("TriggerTraps", 0))
            {
                PlayerPrefs.SetInt("TriggerTraps", value);
            }
        }
    }
    public static int TriggerTrapsLife
    {
        get { return PlayerPrefs.GetInt("TriggerTrapsLife", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("TriggerTrapsLife", 0))
            {
                PlayerPrefs.SetInt("TriggerTrapsLife", value);
            }
        }
    }
    public static int TriggerTrapsAll
    {
        get { return PlayerPrefs.GetInt("TriggerTrapsAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("TriggerTrapsAll", 0))
            {
                PlayerPrefs.SetInt("TriggerTrapsAll", value);
            }
        }
    }
    /// <summary>
    /// Raise-only like the rest, so a shorter run never overwrites a longer best for the day.
    /// </summary>
    public static int WithoutAccidents
    {
        get { return PlayerPrefs.GetInt("WithoutAccidents", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("WithoutAccidents", 0))
            {
                PlayerPrefs.SetInt("WithoutAccidents", value);
            }
        }
    }

    /// <summary>
    /// The three vehicle-grab keys are each raise-only and are all zeroed on a new day.
    /// </summary>
    public static int GrabVehicles
    {
        get { return PlayerPrefs.GetInt("GrabVehicles", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("GrabVehicles", 0))
            {
                PlayerPrefs.SetInt("GrabVehicles", value);
            }
        }
    }
    public static int GrabVehiclesAll
    {
        get { return PlayerPrefs.GetInt("GrabVehiclesAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("GrabVehiclesAll", 0))
            {
                PlayerPrefs.SetInt("GrabVehiclesAll", value);
            }
        }
    }
    public static int GrabVehiclesLife
    {
        get { return PlayerPrefs.GetInt("GrabVehiclesLife", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("GrabVehiclesLife", 0))
            {
                PlayerPrefs.SetInt("GrabVehiclesLife", value);
            }
        }
    }
    /// <summary>
    /// The snowball trap counters are raise-only and are reset on a new day.
    /// </summary>
    public static int DestroyTrapsOnSnowball
    {
        get { return PlayerPrefs.GetInt("DestroyTrapsOnSnowball", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("DestroyTrapsOnSnowball", 0))
            {
                PlayerPrefs.SetInt("DestroyTrapsOnSnowball", value);
            }
        }
    }
    public static int DestroyTrapsOnSnowballAll
    {
        get { return PlayerPrefs.GetInt("DestroyTrapsOnSnowballAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("DestroyTrapsOnSnowballAll", 0))
            {
                PlayerPrefs.SetInt("DestroyTrapsOnSnowballAll", value);
            }
        }
    }
    public static int DestroyTrapsOnSnowballLife
    {
        get { return PlayerPrefs.GetInt("DestroyTrapsOnSnowballLife", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("DestroyTrapsOnSnowballLife", 0))
            {
                PlayerPrefs.SetInt("DestroyTrapsOnSnowballLife", value);
            }
        }
    }
    /// <summary>
    /// The only float counter here. It uses GetFloat/SetFloat, so the comparison is a float
    /// comparison, and ResetData clears it with SetFloat.
    /// </summary>
    public static float collectedAirTime
    {
        get { return PlayerPrefs.GetFloat("collectedAirTime", 0); }
        set
        {
            if (value > PlayerPrefs.GetFloat("collectedAirTime", 0))
            {
                PlayerPrefs.SetFloat("collectedAirTime", value);
            }
        }
    }
    /// <summary>
    /// The weather and ride counters that follow keep the same raise-only rule. Each is listed in
    /// ResetData's daily clear.
    /// </summary>
    public static int RideSnowmobileAll
    {
        get { return PlayerPrefs.GetInt("RideSnowmobileAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("RideSnowmobileAll", 0))
            {
                PlayerPrefs.SetInt("RideSnowmobileAll", value);
            }
        }
    }
    public static int RideSnowmobilePenguinAll
    {
        get { return PlayerPrefs.GetInt("RideSnowmobilePenguinAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("RideSnowmobilePenguinAll", 0))
            {
                PlayerPrefs.SetInt("RideSnowmobilePenguinAll", value);
            }
        }
    }
    public static int SurviveMeteorShower1All
    {
        get { return PlayerPrefs.GetInt("SurviveMeteorShower1All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveMeteorShower1All", 0))
            {
                PlayerPrefs.SetInt("SurviveMeteorShower1All", value);
            }
        }
    }
    public static int SurviveMeteorShower2All
    {
        get { return PlayerPrefs.GetInt("SurviveMeteorShower2All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveMeteorShower2All", 0))
            {
                PlayerPrefs.SetInt("SurviveMeteorShower2All", value);
            }
        }
    }
    public static int SurviveMeteorShower4All
    {
        get { return PlayerPrefs.GetInt("SurviveMeteorShower4All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveMeteorShower4All", 0))
            {
                PlayerPrefs.SetInt("SurviveMeteorShower4All", value);
            }
        }
    }
    public static int SurviveLightningStorm1All
    {
        get { return PlayerPrefs.GetInt("SurviveLightningStorm1All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveLightningStorm1All", 0))
            {
                PlayerPrefs.SetInt("SurviveLightningStorm1All", value);
            }
        }
    }
    public static int SurviveLightningStorm2All
    {
        get { return PlayerPrefs.GetInt("SurviveLightningStorm2All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveLightningStorm2All", 0))
            {
                PlayerPrefs.SetInt("SurviveLightningStorm2All", value);
            }
        }
    }
    public static int SurviveLightningStorm4All
    {
        get { return PlayerPrefs.GetInt("SurviveLightningStorm4All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveLightningStorm4All", 0))
            {
                PlayerPrefs.SetInt("SurviveLightningStorm4All", value);
            }
        }
    }
    public static int SurviveBlizzard1All
    {
        get { return PlayerPrefs.GetInt("SurviveBlizzard1All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveBlizzard1All", 0))
            {
                PlayerPrefs.SetInt("SurviveBlizzard1All", value);
            }
        }
    }
    public static int SurviveBlizzard2All
    {
        get { return PlayerPrefs.GetInt("SurviveBlizzard2All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveBlizzard2All", 0))
            {
                PlayerPrefs.SetInt("SurviveBlizzard2All", value);
            }
        }
    }
    public static int SurviveBlizzard4All
    {
        get { return PlayerPrefs.GetInt("SurviveBlizzard4All", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("SurviveBlizzard4All", 0))
            {
                PlayerPrefs.SetInt("SurviveBlizzard4All", value);
            }
        }
    }
    public static int GetJetpackAll
    {
        get { return PlayerPrefs.GetInt("GetJetpackAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("GetJetpackAll", 0))
            {
                PlayerPrefs.SetInt("GetJetpackAll", value);
            }
        }
    }
    public static int RideSnowballFrostieAll
    {
        get { return PlayerPrefs.GetInt("RideSnowballFrostieAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("RideSnowballFrostieAll", 0))
            {
                PlayerPrefs.SetInt("RideSnowballFrostieAll", value);
            }
        }
    }
    public static int FlyBirdAll
    {
        get { return PlayerPrefs.GetInt("FlyBirdAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("FlyBirdAll", 0))
            {
                PlayerPrefs.SetInt("FlyBirdAll", value);
            }
        }
    }
    /// <summary>
    /// The three difficulty score keys each keep the best score written that day. ResetData zeroes
    /// all three on a new day.
    /// </summary>
    public static int NormalScore
    {
        get { return PlayerPrefs.GetInt("NormalScore", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("NormalScore", 0))
            {
                PlayerPrefs.SetInt("NormalScore", value);
            }
        }
    }
    public static int HardScore
    {
        get { return PlayerPrefs.GetInt("HardScore", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("HardScore", 0))
            {
                PlayerPrefs.SetInt("HardScore", value);
            }
        }
    }
    public static int NightmareScore
    {
        get { return PlayerPrefs.GetInt("NightmareScore", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("NightmareScore", 0))
            {
                PlayerPrefs.SetInt("NightmareScore", value);
            }
        }
    }
    /// <summary>
    /// The counters from here to ActionStompAll are also raise-only and cleared on a new day.
    /// </summary>
    public static int CollectSkulliesTreasureCaveAll
    {
        get { return PlayerPrefs.GetInt("CollectSkulliesTreasureCaveAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CollectSkulliesTreasureCaveAll", 0))
            {
                PlayerPrefs.SetInt("CollectSkulliesTreasureCaveAll", value);
            }
        }
    }
    public static int JetpackRefill
    {
        get { return PlayerPrefs.GetInt("JetpackRefill", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("JetpackRefill", 0))
            {
                PlayerPrefs.SetInt("JetpackRefill", value);
            }
        }
    }
    public static int UseShieldAll
    {
        get { return PlayerPrefs.GetInt("UseShieldAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("UseShieldAll", 0))
            {
                PlayerPrefs.SetInt("UseShieldAll", value);
            }
        }
    }
    public static int CatchLivesAll
    {
        get { return PlayerPrefs.GetInt("CatchLivesAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CatchLivesAll", 0))
            {
                PlayerPrefs.SetInt("CatchLivesAll", value);
            }
        }
    }
    public static int UseResurrectAll
    {
        get { return PlayerPrefs.GetInt("UseResurrectAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("UseResurrectAll", 0))
            {
                PlayerPrefs.SetInt("UseResurrectAll", value);
            }
        }
    }
    public static int GetFruitsAll
    {
        get { return PlayerPrefs.GetInt("GetFruitsAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("GetFruitsAll", 0))
            {
                PlayerPrefs.SetInt("GetFruitsAll", value);
            }
        }
    }
    public static int GetCakesAll
    {
        get { return PlayerPrefs.GetInt("GetCakesAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("GetCakesAll", 0))
            {
                PlayerPrefs.SetInt("GetCakesAll", value);
            }
        }
    }
    public static int CollectSkulliesOnAirAll
    {
        get { return PlayerPrefs.GetInt("CollectSkulliesOnAirAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CollectSkulliesOnAirAll", 0))
            {
                PlayerPrefs.SetInt("CollectSkulliesOnAirAll", value);
            }
        }
    }
    public static int ActionStompAll
    {
        get { return PlayerPrefs.GetInt("ActionStompAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("ActionStompAll", 0))
            {
                PlayerPrefs.SetInt("ActionStompAll", value);
            }
        }
    }
    /// <summary>
    /// The CJ-prefixed keys do not appear in ResetData. They are never cleared by a day or week
    /// change and keep their best values indefinitely.
    /// </summary>
    public static int CJGetScoresAll
    {
        get { return PlayerPrefs.GetInt("CJGetScoresAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJGetScoresAll", 0))
            {
                PlayerPrefs.SetInt("CJGetScoresAll", value);
            }
        }
    }
    public static int CJGetCoinssAll
    {
        get { return PlayerPrefs.GetInt("CJGetCoinssAll", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJGetCoinssAll", 0))
            {
                PlayerPrefs.SetInt("CJGetCoinssAll", value);
            }
        }
    }
    /// <summary>
    /// The getter subtracts 1 only when the key exists. If nothing is stored it returns 0; once 3
    /// has been written it returns 2. The setter compares against the raw stored value, not the
    /// adjusted one.
    /// </summary>
    public static int CJPassMaxLevels
    {
        // Without the key, the read below gives 0 with no adjustment, so both "never set" and
        // "stored 1" read as 0.
        get
        {
            if (PlayerPrefs.HasKey("CJPassMaxLevels"))
            {
                return PlayerPrefs.GetInt("CJPassMaxLevels", 0) - 1;
            }
            return PlayerPrefs.GetInt("CJPassMaxLevels", 0); 
        }
        set
        {
            if (value > PlayerPrefs.GetInt("CJPassMaxLevels", 0))
            {
                PlayerPrefs.SetInt("CJPassMaxLevels", value);
            }
        }
    }
    public static int CJPassMeteorShowerNo
    {
        get { return PlayerPrefs.GetInt("CJPassMeteorShowerNo", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJPassMeteorShowerNo", 0))
            {
                PlayerPrefs.SetInt("CJPassMeteorShowerNo", value);
            }
        }
    }
    public static int CJPassLightningStorm
    {
        get { return PlayerPrefs.GetInt("CJPassLightningStorm", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJPassLightningStorm", 0))
            {
                PlayerPrefs.SetInt("CJPassLightningStorm", value);
            }
        }
    }
    public static int CJPassBlizzard
    {
        get { return PlayerPrefs.GetInt("CJPassBlizzard", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJPassBlizzard", 0))
            {
                PlayerPrefs.SetInt("CJPassBlizzard", value);
            }
        }
    }
    public static int CJResurrectNo
    {
        get { return PlayerPrefs.GetInt("CJResurrectNo", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJResurrectNo", 0))
            {
                PlayerPrefs.SetInt("CJResurrectNo", value);
            }
        }
    }
    public static int CJNearMissSpears
    {
        get { return PlayerPrefs.GetInt("CJNearMissSpears", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJNearMissSpears", 0))
            {
                PlayerPrefs.SetInt("CJNearMissSpears", value);
            }
        }
    }
    public static int CJNearMissSlalom
    {
        get { return PlayerPrefs.GetInt("CJNearMissSlalom", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJNearMissSlalom", 0))
            {
                PlayerPrefs.SetInt("CJNearMissSlalom", value);
            }
        }
    }
    public static int CJNearMissTraps
    {
        get { return PlayerPrefs.GetInt("CJNearMissTraps", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJNearMissTraps", 0))
            {
                PlayerPrefs.SetInt("CJNearMissTraps", value);
            }
        }
    }
    public static int CJcrash_penguins
    {
        get { return PlayerPrefs.GetInt("CJcrash_penguins", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJcrash_penguins", 0))
            {
                PlayerPrefs.SetInt("CJcrash_penguins", value);
            }
        }
    }
    public static int CJsmash_traps
    {
        get { return PlayerPrefs.GetInt("CJsmash_traps", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJsmash_traps", 0))
            {
                PlayerPrefs.SetInt("CJsmash_traps", value);
            }
        }
    }
    /// <summary>
    /// Defaults to 1 rather than 0, so the getter reads 1 before anything is saved. The setter
    /// writes the first time only when given 2 or more.
    /// </summary>
    public static int CJhave_characters
    {
        get { return PlayerPrefs.GetInt("CJhave_characters", 1); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJhave_characters", 1))
            {
                PlayerPrefs.SetInt("CJhave_characters", value);
            }
        }
    }
    public static int CJhave_jetpacks
    {
        get { return PlayerPrefs.GetInt("CJhave_jetpacks", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJhave_jetpacks", 0))
            {
                PlayerPrefs.SetInt("CJhave_jetpacks", value);
            }
        }
    }
    public static int CJhave_snowmobiles
    {
        get { return PlayerPrefs.GetInt("CJhave_snowmobiles", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJhave_snowmobiles", 0))
            {
                PlayerPrefs.SetInt("CJhave_snowmobiles", value);
            }
        }
    }
    public static int CJhave_airmounts
    {
        get { return PlayerPrefs.GetInt("CJhave_airmounts", 0); }
        set
        {
            if (value > PlayerPrefs.GetInt("CJhave_airmounts", 0))
            {
                PlayerPrefs.SetInt("CJhave_airmounts", value);
            }
        }
    }
    #region 每日任务记录的值
    /// <summary>
    /// Unlike the counters above, this setter stores any value, including a lower one. ResetData
    /// sets it to 0 when a new week starts.
    /// </summary>
    public int DailyMissionPoints
    {
        get { return PlayerPrefs.GetInt("DailyMissionPoints", 0); }
        set
        {
            PlayerPrefs.SetInt("DailyMissionPoints", value);
        }
    }
    /// <summary>
    /// 每日任务奖励进度.
    /// </summary>
    public int currentDaily_mission_rewardNo
    {
        get { return PlayerPrefs.GetInt("current_missionreward_no", 0); }
        set { PlayerPrefs.SetInt("current_missionreward_no", value); }
    }
    #endregion
    #endregion
    #region  成就记录的值
    /// <summary>
    /// Stores any value it is given. No member of this class resets it on a day or week change.
    /// </summary>
    public int AchievePoints
    {
        get { return PlayerPrefs.GetInt("AchievePoints", 0); }
        set
        {
            PlayerPrefs.SetInt("AchievePoints", value);
        }
    }
    /// <summary>
    /// Position in the achievement reward table, clamped by GetCurrentAchieveReward.
    /// </summary>
    public int currentAchieve_rewardNo
    {
        get { return PlayerPrefs.GetInt("currentAchieve_rewardNo", 0); }
        set { PlayerPrefs.SetInt("currentAchieve_rewardNo", value); }
    }
    #endregion
    #endregion
    #region days
    /// <summary>
    /// Meaningful only after Awake has run InitDailyMission; before that it is DateTime's default
    /// value.
    /// </summary>
    public DateTime PreWeak
    {
        get { return preWeak; }
    }
    #endregion
    void Awake()
    {
        // Instance is set before any loading, so it is already assigned while the init methods
        // run.
        Instance = this;
        // Achievements are loaded first; InitDailyMission then loads its own tables before
        // ResetData uses them.
        InitAchieve();
        InitDailyMission();
        // Runs last, after mission and achievement state is ready.
        TestTili();
    }
    /// <summary>
    /// One-time grant: the first time the "Givetili" key is absent, it adds 5 to PlayerStrength and
    /// records the login time with StaminaManager. Saving the key makes every later Awake skip it,
    /// until PlayerPrefs is cleared.
    /// </summary>
    private void TestTili()
    {
        if (!PlayerPrefs.HasKey("Givetili"))
        {
            GameDataBase<GameData>.Instance.PlayerStrength += 5;
            // The key is stored before the login time is recorded. Only its presence is checked,
            // not the "Has" value.
            PlayerPrefs.SetString("Givetili", "Has");
            StaminaManager.SetLogInTime((System.DateTime.Now));
        }
    }
    #region MyRegion
    /// <summary>
    /// 初始化每日任务.
    /// </summary>
    void InitDailyMission()
    {
        // Tables are loaded on every Awake, so the later loop over daily_missioninfo.Length uses
        // the current table size.
        daily_missioninfo = ItemsLoader.Load<Daily_MissionInfo>("MissionAchieve/daily_mission");
        daily_mission_rewardinfo = ItemsLoader.Load<Daily_Mission_RewardInfo>("MissionAchieve/daily_mission_reward");
        System.DateTime now = System.DateTime.Now;
        //判断是否重置任务以及奖励翻页。
        if (!PlayerPrefs.HasKey("PreDay"))
        {
            PlayerPrefs.SetString("PreDay", "Has");
            PlayerPrefs.SetInt("PreDayYear", now.Year);
            PlayerPrefs.SetInt("PreDayMonth", now.Month);
            PlayerPrefs.SetInt("PreDayDay", now.Day);
            print("Save DayPreTime");
        }
        // Built from year, month and day only, so preDay is midnight of the stored date.
        System.DateTime preDay = new System.DateTime(PlayerPrefs.GetInt("PreDayYear", 2000), PlayerPrefs.GetInt("PreDayMonth", 1), PlayerPrefs.GetInt("PreDayDay", 1));
        //判断是否重设总积分.
        if (!PlayerPrefs.HasKey("PreWeak"))
        {
            PlayerPrefs.SetString("PreWeak", "Has");
            PlayerPrefs.SetInt("WeakPreYear", now.Year);
            PlayerPrefs.SetInt("WeakPreMonth", now.Month);
            PlayerPrefs.SetInt("WeakPreDay", now.Day);
            PlayerPrefs.SetInt("WeakPreHour", now.Hour);
            PlayerPrefs.SetInt("WeakPreMinute", now.Minute);
            PlayerPrefs.SetInt("WeakPreSecond", now.Second);
            print("Save WeakPreTime");
        }
        // This local shadows the preWeak field; it is copied into the field further down.
        System.DateTime preWeak = new System.DateTime(PlayerPrefs.GetInt("WeakPreYear", 2000), PlayerPrefs.GetInt("WeakPreMonth", 1), PlayerPrefs.GetInt("WeakPreDay", 1), PlayerPrefs.GetInt("WeakPreHour", 0), PlayerPrefs.GetInt("WeakPreMinute", 0), PlayerPrefs.GetInt("WeakPreSecond", 0));
        //刷新当日重置记录.
        TimeSpan ts = now.Subtract(preDay);
        // ts.Days counts whole 24-hour spans from midnight of the stored date, so any time on a
        // later calendar date gives at least 1. For example, stored 3 March and now 4 March 00:05
        // gives Days 1, a new day. Now 3 March 23:59 gives 0. A clock set back gives a negative
        // span and no reset.
        if (ts.Days > 0)
        {
            newDay = true;
            // The new date is saved at once, so a second Awake on the same date sees no new day.
            PlayerPrefs.SetInt("PreDayYear", now.Year);
            PlayerPrefs.SetInt("PreDayMonth", now.Month);
            PlayerPrefs.SetInt("PreDayDay", now.Day);
        }
        //刷新周计划.
        if (now.CompareTo(preWeak.AddDays(7)) > 0)//如果是本周七天并且超过一周时间.
        {
            newWeak = true;
            // Only year, month and day are rewritten; the stored hour, minute and second are kept.
            // For example, with a start of 1 March 10:00 and a reset on 9 March 15:00, the new
            // start becomes 9 March 10:00.
            PlayerPrefs.SetInt("WeakPreYear", now.Year);
            PlayerPrefs.SetInt("WeakPreMonth", now.Month);
            PlayerPrefs.SetInt("WeakPreDay", now.Day);
            // Rebuilt from PlayerPrefs so the local matches exactly what was just saved, including
            // the kept time of day.
            preWeak = new System.DateTime(PlayerPrefs.GetInt("WeakPreYear", 2000), PlayerPrefs.GetInt("WeakPreMonth", 1), PlayerPrefs.GetInt("WeakPreDay", 1), PlayerPrefs.GetInt("WeakPreHour", 0), PlayerPrefs.GetInt("WeakPreMinute", 0), PlayerPrefs.GetInt("WeakPreSecond", 0));
        }
        // Copies the local into the field, since the local name hides the field inside this
        // method.
        this.preWeak = preWeak;
        print(newWeak + "__" + newDay);
        // Called on every Awake, even when both flags are false, because ResetData always ends by
        // rebuilding the unfinished mission list.
        ResetData(newWeak, newDay);
    }
    /// <summary>
    /// 重置所有记录
    /// </summary>
    /// <param name="HaveWeek"></param>
    /// <param name="HaveDay"></param>
    private void ResetData(bool HaveWeek, bool HaveDay)
    {
        // A new week clears only the mission points; the daily counters depend on HaveDay alone.
        if (HaveWeek)
        {
            //刷新周积分.
            PlayerPrefs.SetInt("DailyMissionPoints", 0);
        }
        // Counters are zeroed through PlayerPrefs directly because the static setters only raise
        // values and cannot lower them.
        if (HaveDay)
        {
            //刷新日记分. 
            PlayerPrefs.SetInt("GetCoins", 0);
            PlayerPrefs.SetInt("GetCoinsLife", 0);
            PlayerPrefs.SetInt("GetCoinsLife", 0);
            PlayerPrefs.SetInt("collectedCoinsComboAll", 0);
            PlayerPrefs.SetInt("collectedMysteryBoxesAll", 0);
            PlayerPrefs.SetInt("CollectTreasuresAll", 0);
            PlayerPrefs.SetInt("CollectTreasuresLife", 0);
            PlayerPrefs.SetInt("NearMissSlalom2", 0);
            PlayerPrefs.SetInt("NearMissSlalom", 0);
            PlayerPrefs.SetInt("NearMissSlalomLife", 0);
            PlayerPrefs.SetInt("TriggerTraps", 0);
            PlayerPrefs.SetInt("TriggerTrapsLife", 0);
            PlayerPrefs.SetInt("TriggerTrapsAll", 0);
            PlayerPrefs.SetInt("WithoutAccidents", 0);
            PlayerPrefs.SetInt("GrabVehiclesLife", 0);
            PlayerPrefs.SetInt("GrabVehiclesAll", 0);
            PlayerPrefs.SetInt("GrabVehicles", 0);
            PlayerPrefs.SetInt("DestroyTrapsOnSnowballLife", 0);
            PlayerPrefs.SetInt("DestroyTrapsOnSnowballAll", 0);
            PlayerPrefs.SetInt("DestroyTrapsOnSnowball", 0);
            PlayerPrefs.SetFloat("collectedAirTime", 0);
            PlayerPrefs.SetInt("SurviveMeteorShower1All", 0);
            PlayerPrefs.SetInt("SurviveMeteorShower2All", 0);
            PlayerPrefs.SetInt("SurviveMeteorShower4All", 0);
            PlayerPrefs.SetInt("SurviveLightningStorm1All", 0);
            PlayerPrefs.SetInt("SurviveLightningStorm2All", 0);
            PlayerPrefs.SetInt("SurviveLightningStorm4All", 0);
            PlayerPrefs.SetInt("SurviveBlizzard1All", 0);
            PlayerPrefs.SetInt("SurviveBlizzard2All", 0);
            PlayerPrefs.SetInt("SurviveBlizzard4All", 0);
            PlayerPrefs.SetInt("RideSnowmobileAll", 0);
            PlayerPrefs.SetFloat("RideSnowmobilePenguinAll", 0);
            PlayerPrefs.SetFloat("GetJetpackAll", 0);
            PlayerPrefs.SetFloat("RideSnowballFrostieAll", 0);
            PlayerPrefs.SetInt("FlyBirdAll", 0);
            PlayerPrefs.SetInt("NightmareScore", 0);
            PlayerPrefs.SetInt("HardScore", 0);
            PlayerPrefs.SetInt("NormalScore", 0);
            PlayerPrefs.SetInt("CollectSkulliesTreasureCaveAll", 0);
            PlayerPrefs.SetInt("JetpackRefill", 0);
            PlayerPrefs.SetInt("UseShieldAll", 0);
            PlayerPrefs.SetInt("CatchLivesAll", 0);
            PlayerPrefs.SetInt("UseResurrectAll", 0);
            PlayerPrefs.SetInt("GetFruitsAll", 0);
            PlayerPrefs.SetInt("GetCakesAll", 0);
            PlayerPrefs.SetInt("CollectSkulliesOnAirAll", 0);
            PlayerPrefs.SetInt("ActionStompAll", 0);
            PlayerPrefs.SetFloat("GetScore", 0);
            PlayerPrefs.SetFloat("HitEskimos", 0);
            PlayerPrefs.SetFloat("OnAirTime", 0);
            PlayerPrefs.SetFloat("HitPenguins", 0);
            PlayerPrefs.SetFloat("SprintingTime", 0);
            PlayerPrefs.SetFloat("Snowball_Time", 0);
            PlayerPrefs.SetFloat("SnowMobileTime", 0);
            PlayerPrefs.SetFloat("Risk_Count", 0);
            PlayerPrefs.SetFloat("GoldWorld_Count", 0);
            PlayerPrefs.SetFloat("GetFood", 0);
            // Clears finished marks under indices 1 through the table length.
            // GetNotFnishDailyMissions looks keys up by Mission_Id, so a mission reopens only if
            // its id falls in that range.
            for (int index = 1; index <= daily_missioninfo.Length; index++)
            {
                PlayerPrefs.DeleteKey("Daily_Mission" + index + "Fnished");
            }
            //重置当日任务进度
            currentDaily_mission_rewardNo = 0;
        }
        // Rebuilt after the deletions above, so missions reopened today show up as unfinished.
        GetNotFnishDailyMissions();
    }
    /// <summary>
    /// 获得当天没有完成的任务
    /// </summary>
    /// <returns></returns>
    public List<Daily_MissionInfo> GetNotFnishDailyMissions()
    {
        // Cleared and refilled in place, so the returned list is the same object as
        // NotFnishDailyMissions and not a fresh copy.
        NotFnishDailyMissions.Clear();
        foreach (Daily_MissionInfo item in daily_missioninfo)
        {
            // Only the presence of the key counts; RemoveFromNotFnishedMissions stores "true", but
            // the value is never read.
            if (!PlayerPrefs.HasKey("Daily_Mission" + item.Mission_Id + "Fnished"))
            {
                NotFnishDailyMissions.Add(item);
            }
        }
        return NotFnishDailyMissions;
    }
    /// <summary>
    /// 当达成某个的任务把任务从未完成的任务中移除，并且在细分当前任务中保存
    /// </summary>
    /// <param name="missionId"></param>
    /// <returns></returns>
    public List<Daily_MissionInfo> RemoveFromNotFnishedMissions(int missionId)
    {
        // Stops at the first match, which also avoids continuing the foreach over a list it has
        // just changed. An id not in the list, such as one already finished, writes no key and
        // leaves the list as it was. With duplicate ids, only the first entry is removed.
        foreach (Daily_MissionInfo item in NotFnishDailyMissions)
        {
            if (item.Mission_Id == missionId)
            {
                NotFnishDailyMissions.Remove(item);
                // The finished mark is written after removal, so the mission stays finished across
                // restarts until ResetData deletes the key on a new day.
                PlayerPrefs.SetString("Daily_Mission" + missionId + "Fnished", "true");
                return NotFnishDailyMissions;
            }
        }
        return NotFnishDailyMissions;
    }
    /// <summary>
    /// 获得Id为missionId,并且还没有完成的任务.
    /// </summary>
    /// <returns></returns>
    public Daily_MissionInfo GetNotFnishedMissionbyId(int missionId)
    {
        // Linear search of the unfinished list. It returns null both for a finished mission and
        // for an id that is not in the table.
        foreach (Daily_MissionInfo item in NotFnishDailyMissions)
        {
            if (item.Mission_Id == missionId)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 当前应该获得的每日任务奖励
    /// </summary>
    /// <returns></returns>
    public Daily_Mission_RewardInfo GetCurrentDailyMissionReward()
    {
        // Clamps a stored index past the end to the last entry and writes the clamp back. With 4
        // rewards and 6 stored, it stores 3 and returns entry 3, so the last reward repeats. With
        // an empty table the clamp gives -1 and the lookup throws.
        if (currentDaily_mission_rewardNo >= daily_mission_rewardinfo.Length - 1)
        {
            currentDaily_mission_rewardNo = daily_mission_rewardinfo.Length - 1;
        }
        return daily_mission_rewardinfo[currentDaily_mission_rewardNo];
    }
    #endregion
    #region MyRegion3
    #region //Achieve
    void InitAchieve()
    {
        // Loaded before GetNotFnishAchieve, which loops over achieveinfos.
        achieveinfos = ItemsLoader.Load<AchieveInfo>("MissionAchieve/achieve");
        achieve_rewardinfos = ItemsLoader.Load<Achieve_RewardInfo>("MissionAchieve/achieve_reward");
        // Achievements have no day or week reset in this class; the list depends only on the
        // finished keys.
        GetNotFnishAchieve();
    }
    /// <summary>
    /// 得到还没有完成的成就。
    /// </summary>
    /// <returns></returns>
    public List<AchieveInfo> GetNotFnishAchieve()
    {
        // Refilled in place, like the daily list, so references already held elsewhere stay valid.
        NotFnishedAchieves.Clear();
        foreach (AchieveInfo item in achieveinfos)
        {
            // A single finished key per achievement id, and only its presence is checked.
            if (!PlayerPrefs.HasKey("Achieve" + item.achieve_id + "Fnished"))
            {
                NotFnishedAchieves.Add(item);
            }
        }
        return NotFnishedAchieves;
    }
    /// <summary>
    /// 移除已经完成的成就
    /// </summary>
    /// <param name="achieveId"></param>
    /// <returns></returns>
    public List<AchieveInfo> RemoveFromNotFnishedAchieves(int achieveId)
    {
        // Returns right after Remove, so the foreach never continues over the changed list. An id
        // not in the list writes nothing.
        foreach (AchieveInfo item in NotFnishedAchieves)
        {
            if (item.achieve_id == achieveId)
            {
                NotFnishedAchieves.Remove(item);
                // With no achievement reset in this class, this key stays until PlayerPrefs is
                // cleared, so the achievement is left out of every later rebuild.
                PlayerPrefs.SetString("Achieve" + item.achieve_id + "Fnished", "true");
                return NotFnishedAchieves;
            }
        }
        return NotFnishedAchieves;
    }
    /// <summary>
    /// 获取某个Id的成就
    /// </summary>
    /// <param name="achieveId"></param>
    /// <returns></returns>
    public AchieveInfo GetNotFnishedAchievebyId(int achieveId)
    {
        // Returns null for a finished achievement or an unknown id.
        foreach (AchieveInfo item in NotFnishedAchieves)
        {
            if (item.achieve_id == achieveId)
            {
                return item;
            }
        }
        return null;
    }
    public Achieve_RewardInfo GetCurrentAchieveReward()
    {
        // Uses > where the daily version uses >=, but the result is the same: only an index past
        // the end is written back. With 5 rewards and 7 stored, it stores 4 and returns the last
        // entry.
        if (currentAchieve_rewardNo > achieve_rewardinfos.Length - 1)
        {
            currentAchieve_rewardNo = achieve_rewardinfos.Length - 1;
        }
        return achieve_rewardinfos[currentAchieve_rewardNo];
    }
    #endregion
    #endregion
    #endregion
}
