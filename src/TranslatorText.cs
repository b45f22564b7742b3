/*
 * Turns a daily mission or an achievement into an RtnInfo record: a description template, current
 * progress read from MissionAchieveManager, and a target, price, points and coin award chosen by
 * tier. Tiers live in PlayerPrefs and start at 0; the Add methods raise them one step.
 * ClearDatasByPara and GetDatasByPara branch on the same Mission_Para strings. In every case
 * except SlalomKills, the PlayerPrefs key the first zeroes has the name of the member the second
 * reads, so a new mission kind needs a case in both. Tiers 0, 1 and 2 use the _au, _ag and _cu
 * data columns.
 */
using UnityEngine;

/// <summary>
/// 文本翻译员 ，主要 用于成就系统  任务系统等系统的 文本翻译 成显示的 文本 ...
/// </summary>
public class TranslatorText
{
    /// <summary>
    /// Zeroes the saved PlayerPrefs counter that matches the Mission_Para of the mission; a string
    /// matching no case writes nothing. The mission tier is left as it is.
    /// </summary>
    public static void ClearDatasByPara(Daily_MissionInfo mission)
    {
        // The tier is read once but only the three Survive weather cases use it, because they keep
        // a separate counter per tier. For example, SurviveBlizzard at tier 1 resets
        // SurviveBlizzard2All.
        int level = GetMissionLevel(mission.Mission_Para);
        switch (mission.Mission_Para)
        {
            // Case strings must match Mission_Para exactly, since a C# string switch compares
            // ordinally and case-sensitively.
            case "CollectSkulliesSession":
                PlayerPrefs.SetInt("GetCoins", 0);
                break;

            case "CollectSkulliesLife":
                PlayerPrefs.SetInt("GetCoinsLife", 0);
                break;

            case "ComboSkullies":
                PlayerPrefs.SetInt("collectedCoinsComboAll", 0);
                break;

            case "CollectMysteryBoxes":
                PlayerPrefs.SetInt("collectedMysteryBoxesAll", 0);
                break;

            case "CollectTreasures":
                PlayerPrefs.SetInt("CollectTreasuresAll", 0);
                break;
            case "CollectTreasuresLife":
                PlayerPrefs.SetInt("CollectTreasuresLife", 0);
                break;
            // The mission string and the saved key differ here: NearMissSlalom-tag resets
            // NearMissSlalom2, while the Session case below resets NearMissSlalom.
            case "NearMissSlalom-tag":
                PlayerPrefs.SetInt("NearMissSlalom2", 0);
                break;
            case "NearMissTrapsSession":
                PlayerPrefs.SetInt("NearMissSlalom", 0);
                break;
            case "NearMissTrapsLife":
                PlayerPrefs.SetInt("NearMissSlalomLife", 0);
                break;
            case "TriggerTraps":
                PlayerPrefs.SetInt("TriggerTrapsAll", 0);
                break;
            case "TriggerTrapsSession":
                PlayerPrefs.SetInt("TriggerTraps", 0);
                break;
            case "TriggerTrapsLife":
                PlayerPrefs.SetInt("TriggerTrapsLife", 0);
                break;
            case "SlideWithoutAccidents":
                PlayerPrefs.SetInt("WithoutAccidents", 0);
                break;
            case "GrabVehicles":
                PlayerPrefs.SetInt("GrabVehiclesAll", 0);
                break;
            case "GrabVehiclesSession":
                PlayerPrefs.SetInt("GrabVehicles", 0);
                break;
            case "GrabVehiclesLife":
                PlayerPrefs.SetInt("GrabVehiclesLife", 0);
                break;
            case "DestroyTrapsOnSnowball":
                PlayerPrefs.SetInt("DestroyTrapsOnSnowballAll", 0);
                break;
            case "DestroyTrapsOnSnowballSession":
                PlayerPrefs.SetInt("DestroyTrapsOnSnowball", 0);
                break;
            // Stored with SetFloat, unlike the SetInt counters around it.
            case "AirTime":
                PlayerPrefs.SetFloat("collectedAirTime", 0);
                break;
            // A tier outside 0 to 2 falls through the inner switch and resets nothing.
            case "SurviveMeteorShower":
                switch (level)
                {
                    case 0:
                        PlayerPrefs.SetInt("SurviveMeteorShower1All", 0);
                        break;
                    case 1:
                        PlayerPrefs.SetInt("SurviveMeteorShower2All", 0);
                        break;
                    case 2:
                        PlayerPrefs.SetInt("SurviveMeteorShower4All", 0);
                        break;
                }
                break;

            case "SurviveLightningStorm":
                switch (level)
                {
                    case 0:
                        PlayerPrefs.SetInt("SurviveLightningStorm1All", 0);
                        break;
                    case 1:
                        PlayerPrefs.SetInt("SurviveLightningStorm2All", 0);
                        break;
                    case 2:
                        PlayerPrefs.SetInt("SurviveLightningStorm4All", 0);
                        break;
                }
                break;

            case "SurviveBlizzard":
                switch (level)
                {
                    case 0:
                        PlayerPrefs.SetInt("SurviveBlizzard1All", 0);
                        break;
                    case 1:
                        PlayerPrefs.SetInt("SurviveBlizzard2All", 0);
                        break;
                    case 2:
                        PlayerPrefs.SetInt("SurviveBlizzard4All", 0);
                        break;
                }
                break;

            case "RideSnowmobile":
                PlayerPrefs.SetInt("RideSnowmobileAll", 0);
                break;

            case "RideSnowmobilePenguin":
                PlayerPrefs.SetInt("RideSnowmobilePenguinAll", 0);
                break;

            case "GetJetpack":
                PlayerPrefs.SetInt("GetJetpackAll", 0);
                break;

            case "RideSnowballFrostie":
                PlayerPrefs.SetInt("RideSnowballFrostieAll", 0);
                break;

            case "FlyBird":
                PlayerPrefs.SetInt("FlyBirdAll", 0);
                break;

            case "SurviveNormal":
                PlayerPrefs.SetInt("NormalScore", 0);
                break;

            case "SurviveHard":
                PlayerPrefs.SetInt("HardScore", 0);
                break;

            case "SurviveNightmare":
                PlayerPrefs.SetInt("NightmareScore", 0);
                break;

            case "CollectSkulliesTreasureCave":
                PlayerPrefs.SetInt("CollectSkulliesTreasureCaveAll", 0);
                break;

            case "JetpackRefill":
                PlayerPrefs.SetInt("JetpackRefill", 0);
                break;

            // SlalomKills has no saved counter; this case only logs, so PlayerPrefs is left
            // untouched.
            case "SlalomKills":
                Debug.Log("已删除 *********************");
                break;

            case "UseShield":
                PlayerPrefs.SetInt("UseShieldAll", 0);
                break;

            case "CatchLives":
                PlayerPrefs.SetInt("CatchLivesAll", 0);
                break;

            case "UseResurrect":
                PlayerPrefs.SetInt("UseResurrectAll", 0);
                break;

            case "GetFruits":
                PlayerPrefs.SetInt("GetFruitsAll", 0);
                break;

            case "GetCakes":
                PlayerPrefs.SetInt("GetCakesAll", 0);
                break;

            case "CollectSkulliesOnAir":
                PlayerPrefs.SetInt("CollectSkulliesOnAirAll", 0);
                break;

            case "ActionStomp":
                PlayerPrefs.SetInt("ActionStompAll", 0);
                break;
        }
    }

    //eg ： CollectTreasures
    public static RtnInfo GetDatasByPara(Daily_MissionInfo mission)
    {
        // Builds the mission record in two passes. The first switch sets depict and numData by
        // Mission_Para, and the second sets numTarget, price and point by tier. A Mission_Para
        // matching no case leaves depict null and numData 0 but still receives tier values. award
        // is never set for missions, so it stays 0.
        RtnInfo info = new RtnInfo();
        //任务值
        int level = GetMissionLevel(mission.Mission_Para);

        switch (mission.Mission_Para)
        {
            // Each plain case pairs a template with the counter whose PlayerPrefs key
            // ClearDatasByPara zeroes for the same string.
            case "CollectSkulliesSession":
                info.depict = "一场比赛内收集 {amount} 个金币";
                info.numData = MissionAchieveManager.GetCoins;
                break;

            case "CollectSkulliesLife":
                info.depict = "一次生命内搜集 {amount} 个金币";
                info.numData = MissionAchieveManager.GetCoinsLife;
                break;

            case "ComboSkullies":
                info.depict = "获取{amount} 个加金币道具";
                info.numData = MissionAchieveManager.collectedCoinsComboAll;
                break;

            case "CollectMysteryBoxes":
                info.depict = "收集 {amount} 个神奇箱子";
                info.numData = MissionAchieveManager.collectedMysteryBoxesAll;
                break;

            case "CollectTreasures":
                info.depict = "收集 {amount} 个宝箱";
                info.numData = MissionAchieveManager.CollectTreasuresAll;
                break;
            case "CollectTreasuresLife":
                info.depict = "一次生命内收集 {amount} 个宝箱";
                info.numData = MissionAchieveManager.CollectTreasuresLife;
                break;
            // The -tag suffix is part of the string and must be present in Mission_Para for this
            // case to match.
            case "NearMissSlalom-tag":
                info.depict = "在刹车的同时转向另外一边完成{amount} 次回旋漂移动作";
                info.numData = MissionAchieveManager.NearMissSlalom2;
                break;
            case "NearMissTrapsSession":
                info.depict = "一场比赛内经过 {amount} 次有惊无险";
                info.numData = MissionAchieveManager.NearMissSlalom;
                break;
            case "NearMissTrapsLife":
                info.depict = "一次生命内经过 {amount} 次有惊无险";
                info.numData = MissionAchieveManager.NearMissSlalomLife;
                break;
            case "TriggerTraps":
                info.depict = "触发 {amount} 次陷阱";
                info.numData = MissionAchieveManager.TriggerTrapsAll;
                break;
            case "TriggerTrapsSession":
                info.depict = "一场比赛内触发 {amount} 次陷阱";
                info.numData = MissionAchieveManager.TriggerTraps;
                break;
            case "TriggerTrapsLife":
                info.depict = "一次生命内触发 {amount} 次陷阱";
                info.numData = MissionAchieveManager.TriggerTrapsLife;
                break;
            case "SlideWithoutAccidents":
                info.depict = "0危险过关{amount} 次";
                info.numData = MissionAchieveManager.WithoutAccidents;
                break;
            case "GrabVehicles":
                info.depict = "获得 {amount} 次坐骑";
                info.numData = MissionAchieveManager.GrabVehiclesAll;
                break;
            case "GrabVehiclesSession":
                info.depict = "一场比赛内获得 {amount} 次坐骑";
                info.numData = MissionAchieveManager.GrabVehicles;
                break;
            case "GrabVehiclesLife":
                info.depict = "一次生命内获得 {amount} 次坐骑";
                info.numData = MissionAchieveManager.GrabVehiclesLife;
                break;
            case "DestroyTrapsOnSnowball":
                info.depict = "变身雪球摧毁 {amount} 个陷阱";
                info.numData = MissionAchieveManager.DestroyTrapsOnSnowballAll;
                break;
            case "DestroyTrapsOnSnowballSession":
                info.depict = "一场比赛内变身雪球摧毁 {amount} 个陷阱";
                info.numData = MissionAchieveManager.DestroyTrapsOnSnowball;
                break;
            // This progress is reset with SetFloat, so it can carry a fraction, for example 12.5
            // toward a target of 30.
            case "AirTime":
                info.depict = "腾空翱翔 {amount} 秒";
                info.numData = MissionAchieveManager.collectedAirTime;
                break;
            // The three Survive weather cases are the only ones that set isPass, and the only ones
            // where the tier changes which counter is read as well as the target. A tier above 2
            // leaves depict null and numData 0 while isPass is still true.
            case "SurviveMeteorShower":
                info.isPass = true;//判断  ｛amout｝ 不用设置
                switch (level)
                {
                    case 0:
                        info.depict = "在 {amount} 级的流星雨中存活下来";
                        info.numData = MissionAchieveManager.SurviveMeteorShower1All;
                        break;
                    case 1:
                        info.depict = "在 {amount} 级的流星雨中存活下来";
                        info.numData = MissionAchieveManager.SurviveMeteorShower2All;
                        break;
                    case 2:
                        info.depict = "在 {amount} 级的流星雨中存活下来";
                        info.numData = MissionAchieveManager.SurviveMeteorShower4All;
                        break;
                }
                break;

            case "SurviveLightningStorm":
                info.isPass = true;
                switch (level)
                {
                    case 0:
                        info.depict = "在 {amount} 级的闪电风暴中存活下来";
                        info.numData = MissionAchieveManager.SurviveLightningStorm1All;
                        break;
                    case 1:
                        info.depict = "在 {amount} 级的闪电风暴中存活下来";
                        info.numData = MissionAchieveManager.SurviveLightningStorm2All;
                        break;
                    case 2:
                        info.depict = "在 {amount} 级的闪电风暴中存活下来";
                        info.numData = MissionAchieveManager.SurviveLightningStorm4All;
                        break;
                }
                break;

            case "SurviveBlizzard":
                info.isPass = true;
                switch (level)
                {
                    case 0:
                        info.depict = "在 {amount} 级的暴风雪中存活下来";
                        info.numData = MissionAchieveManager.SurviveBlizzard1All;
                        break;
                    case 1:
                        info.depict = "在 {amount} 级的暴风雪中存活下来";
                        info.numData = MissionAchieveManager.SurviveBlizzard2All;
                        break;
                    case 2:
                        info.depict = "在 {amount} 级的暴风雪中存活下来";
                        info.numData = MissionAchieveManager.SurviveBlizzard4All;
                        break;
                }
                break;

            case "RideSnowmobile":
                info.depict = "骑乘雪地车{amount} 次";
                info.numData = MissionAchieveManager.RideSnowmobileAll;
                break;

            case "RideSnowmobilePenguin":
                info.depict = "骑乘雪地车超过 {amount} 个企鹅";
                info.numData = MissionAchieveManager.RideSnowmobilePenguinAll;
                break;

            case "GetJetpack":
                info.depict = "得到 {amount} 次推进器";
                info.numData = MissionAchieveManager.GetJetpackAll;
                break;

            case "RideSnowballFrostie":
                info.depict = "变身成一个雪球 {amount} 次";
                info.numData = MissionAchieveManager.RideSnowballFrostieAll;
                break;

            case "FlyBird":
                info.depict = "骑乘飞行坐骑{amount} 次";
                info.numData = MissionAchieveManager.FlyBirdAll;
                break;

            case "SurviveNormal":
                info.depict = "普通模式中得到{amount}分";
                info.numData = MissionAchieveManager.NormalScore;
                break;

            case "SurviveHard":
                info.depict = "困难模式中得到{amount}分";
                info.numData = MissionAchieveManager.HardScore;
                break;

            case "SurviveNightmare":
                info.depict = "噩梦模式中得到{amount}分";
                info.numData = MissionAchieveManager.NightmareScore;
                break;

            case "CollectSkulliesTreasureCave":
                info.depict = "在神秘宝藏内获得 {amount} 金币";
                info.numData = MissionAchieveManager.CollectSkulliesTreasureCaveAll;
                break;

            case "JetpackRefill":
                info.depict = "在使用推进器的过程中再获得{amount} 个推进器";
                info.numData = MissionAchieveManager.JetpackRefill;
                break;

            // depict is set but numData is not, so SlalomKills always reports 0 progress against
            // its tier target.
            case "SlalomKills":
                info.depict = "完成 {amount}次漂移";
                Debug.Log("已删除 *********************");
                break;

            case "UseShield":
                info.depict = "请用盾保护自己{amount}次";
                info.numData = MissionAchieveManager.UseShieldAll;
                break;

            case "CatchLives":
                info.depict = "获得 {amount} 次生命补充";
                info.numData = MissionAchieveManager.CatchLivesAll;
                break;

            case "UseResurrect":
                info.depict = "使用{amount} 次复活";
                info.numData = MissionAchieveManager.UseResurrectAll;
                break;

            case "GetFruits":
                info.depict = "得到 {amount} 个水果奖励";
                info.numData = MissionAchieveManager.GetFruitsAll;
                break;

            case "GetCakes":
                info.depict = "得到 {amount} 个蛋糕奖励";
                info.numData = MissionAchieveManager.GetCakesAll;
                break;

            case "CollectSkulliesOnAir":
                info.depict = "收集 {amount} 个空中金币";
                info.numData = MissionAchieveManager.CollectSkulliesOnAirAll;
                break;

            case "ActionStomp":
                info.depict = "在跳跃过程中按刹车键完成践踏操作{amount} 次";
                info.numData = MissionAchieveManager.ActionStompAll;
                break;
        }

        //任务等级
        int cur_Level = GetMissionLevel(mission.Mission_Para);
        info.level = cur_Level;

        // For example, a mission at tier 1 takes numTarget from mission_para_value_ag, price from
        // mission_price_ag and point from mission_points_ag.
        switch (cur_Level)
        {
            case 0:
                // For example, a tier-0 CollectTreasures mission with mission_para_value_au of 5
                // and a counter of 3 yields numData 3 against numTarget 5.
                info.numTarget = mission.mission_para_value_au;
                info.price = mission.mission_price_au;
                info.point = mission.mission_points_au;
                break;

            case 1:
                info.numTarget = mission.mission_para_value_ag;
                info.price = mission.mission_price_ag;
                info.point = mission.mission_points_ag;
                break;

            case 2:
                info.numTarget = mission.mission_para_value_cu;
                info.price = mission.mission_price_cu;
                info.point = mission.mission_points_cu;
                break;

            // Tier 3 or higher, reached after three AddMissionLevel calls, matches no column: the
            // message is logged and numTarget, price and point stay 0.
            default:
                Debug.Log(" ********** 无效  !!!!!!!!!!  任务等级");
                break;
        }

        return info;
    }

    /// <summary>
    /// Reads the tier stored under the parameter string plus _level, for example AirTime_level. A
    /// key never written returns 0, so each mission starts at tier 0.
    /// </summary>
    public static int GetMissionLevel(string name)
    {
        return PlayerPrefs.GetInt(name + "_level", 0);
    }

    /// <summary>
    /// Adds one to the stored tier with no upper bound, although the Get methods only hold data for
    /// tiers 0 to 2.
    /// </summary>
    public static void AddMissionLevel(string name)
    {
        int tempLevel = PlayerPrefs.GetInt(name + "_level", 0);
        PlayerPrefs.SetInt(name + "_level", tempLevel + 1);
    }

    /// <summary>
    /// 得到成就数据
    /// </summary>
    public static RtnInfo GetAchieveDataByID(AchieveInfo achieve, bool clear = false)
    {
        // Builds the achievement record in the same two passes as GetDatasByPara, keyed by
        // achieve_id. When clear is true, the selected counter is set to 0 in
        // MissionAchieveManager before it is read, so numData comes back 0. Unlike missions, price
        // is always 0 and award is filled from the coin columns.
        RtnInfo info = new RtnInfo();

        // The tier drives both the inner switches for ids 4 and 10 and the column choice further
        // down.
        int level = GetAchieveLevel(achieve.achieve_id);

        // An id outside 1 to 10 matches no case: depict stays null, numData stays 0, and clear
        // resets nothing.
        switch (achieve.achieve_id)
        {
            // Each single-counter achievement follows one pattern: optionally reset the counter,
            // then read it as progress.
            case 1:
                info.depict = "获得分数 {0}";
                if (clear)
                    MissionAchieveManager.CJGetScoresAll = 0;
                info.numData = MissionAchieveManager.CJGetScoresAll;
                break;

            case 2:
                info.depict = "累积 {0} 金币";
                if (clear)
                    MissionAchieveManager.CJGetCoinssAll = 0;
                info.numData = MissionAchieveManager.CJGetCoinssAll;
                break;

            case 3:
                info.depict = "完成 {0} 关关卡";
                if (clear)
                    MissionAchieveManager.CJPassMaxLevels = 0;
          
                info.numData = MissionAchieveManager.CJPassMaxLevels;
                break;

            // Ids 4 and 10 track a different counter at each tier, so raising the tier changes
            // what is counted as well as the target. For example, id 4 at tier 1 reads
            // CJPassLightningStorm. A tier above 2 leaves depict null and numData 0.
            case 4:
                switch (level)
                {
                    case 0:
                        info.depict = "通过 {0} 次流星雨";
                        if (clear)
                            MissionAchieveManager.CJPassMeteorShowerNo = 0;
                        info.numData = MissionAchieveManager.CJPassMeteorShowerNo;
                        break;
                    case 1:
                        info.depict = "通过 {0} 次闪电风暴";
                        if (clear)
                            MissionAchieveManager.CJPassLightningStorm = 0;
                        info.numData = MissionAchieveManager.CJPassLightningStorm;
                        break;
                    case 2:
                        info.depict = "通过 {0} 次暴风雪";
                        if (clear)
                            MissionAchieveManager.CJPassBlizzard = 0;
                        info.numData = MissionAchieveManager.CJPassBlizzard;
                        break;
                }
                break;

            case 5:
                info.depict = "复活 {0} 次";
                if (clear)
                    MissionAchieveManager.CJResurrectNo = 0;
                info.numData = MissionAchieveManager.CJResurrectNo;
                break;

            case 6:
                info.depict = "有惊无险 {0} 次";
                if (clear)
                {
                    MissionAchieveManager.CJNearMissSlalom = 0;
                    MissionAchieveManager.CJNearMissSpears = 0;
                    MissionAchieveManager.CJNearMissTraps = 0;
                }
                // Progress is the sum of three counters, for example 3 + 2 + 5 = 10. When clear is
                // true, all three were just zeroed, so the sum starts again from 0.
                info.numData = MissionAchieveManager.CJNearMissSlalom + MissionAchieveManager.CJNearMissSpears +
                               MissionAchieveManager.CJNearMissTraps;
                break;

            case 7:
                info.depict = "撞飞 {0} 只企鹅";
                if (clear)
                    MissionAchieveManager.CJcrash_penguins = 0;
                info.numData = MissionAchieveManager.CJcrash_penguins;
                break;

            case 8:
                info.depict = "粉碎 {0} 个陷阱";
                if (clear)
                    MissionAchieveManager.CJsmash_traps = 0;
                info.numData = MissionAchieveManager.CJsmash_traps;
                break;

            case 9:
                info.depict = "拥有 {0} 个角色";
                if (clear)
                    MissionAchieveManager.CJhave_characters = 0;
                info.numData = MissionAchieveManager.CJhave_characters;
                break;

            case 10:

                switch (level)
                {
                    case 0:
                        info.depict = "拥有 {0} 个喷气背包";
                        if (clear)
                            MissionAchieveManager.CJhave_jetpacks = 0;
                        info.numData = MissionAchieveManager.CJhave_jetpacks;
                        break;
                    case 1:
                        info.depict = "拥有 {0} 个雪地车";
                        if (clear)
                            MissionAchieveManager.CJhave_snowmobiles = 0;
                        info.numData = MissionAchieveManager.CJhave_snowmobiles;
                        break;
                    case 2:
                        info.depict = "拥有 {0} 个空中坐骑";
                        if (clear)
                            MissionAchieveManager.CJhave_airmounts = 0;
                        info.numData = MissionAchieveManager.CJhave_airmounts;
                        break;
                }
                break;
        }

        // This is the raw stored tier, so it can exceed 2 even though the columns below stop at
        // tier 2.
        info.level = level;

        Debuger.Log("成就级别 ：" + level);
        // For example, achievement tier 2 reads achieve_para_cu_value, achieve_para_cu_points and
        // achieve_para_cu_coin.
        switch (level)
        {
            case 0:
                info.numTarget = achieve.achieve_para_au_value;
                info.price = 0;
                info.point = achieve.achieve_para_au_points;
                info.award = achieve.achieve_para_au_coin;
                break;

            case 1:
                info.numTarget = achieve.achieve_para_ag_value;
                info.price = 0;
                info.point = achieve.achieve_para_ag_points;
                info.award = achieve.achieve_para_ag_coin;
                break;

            case 2:
                info.numTarget = achieve.achieve_para_cu_value;
                info.price = 0;
                info.point = achieve.achieve_para_cu_points;
                info.award = achieve.achieve_para_cu_coin;
                break;

            // Unlike missions, tiers past 2 reuse the tier-2 columns, so an achievement beyond its
            // last tier keeps its last target, points and award.
            default:
                Debug.Log(" ********** 无效  !!!!!!!!!!  成就等级");
                info.numTarget = achieve.achieve_para_cu_value;
                info.price = 0;
                info.point = achieve.achieve_para_cu_points;
                info.award = achieve.achieve_para_cu_coin;
                break;
        }

        return info;
    }

    /// <summary>
    /// The tier is kept under achieve_ plus the id, for example achieve_4; a missing key gives 0.
    /// </summary>
    public static int GetAchieveLevel(int id)
    {
        return PlayerPrefs.GetInt("achieve_" + id, 0);
    }

    /// <summary>
    /// Adds one with no upper bound, like AddMissionLevel; past tier 2, GetAchieveDataByID uses the
    /// tier-2 values.
    /// </summary>
    public static void AddAchieveLevel(int id)
    {
        int tempLevel = PlayerPrefs.GetInt("achieve_" + id, 0);
        PlayerPrefs.SetInt("achieve_" + id, tempLevel + 1);
    }
}

/// <summary>
/// Data holder filled by the TranslatorText methods; each field keeps its default unless the chosen
/// case sets it.
/// </summary>
public class RtnInfo
{
    public string name;
    /// <summary>
    /// Mission templates contain the token {amount} and achievement templates the token {0}, so
    /// code that fills them must handle both. The field is null when no case matched.
    /// </summary>
    public string depict;
    /// <summary>
    /// The tier the targets were chosen for; it holds the raw stored value, which can exceed 2.
    /// </summary>
    public int level;
    /// <summary>
    /// Current progress toward numTarget, read from the matching MissionAchieveManager counter; 0
    /// when no case sets it.
    /// </summary>
    public float numData;
    /// <summary>
    /// Goal for the current tier, taken from the _au, _ag or _cu column for tiers 0, 1 and 2.
    /// </summary>
    public float numTarget;
    /// <summary>
    /// Mission price column for the tier; set to 0 for achievements.
    /// </summary>
    public float price;
    /// <summary>
    /// Points for the tier, from the points column of the mission or achievement.
    /// </summary>
    public int point;
    /// <summary>
    /// Coin reward; only achievement records set it, and mission records leave it 0.
    /// </summary>
    public int award;

    public int levelTarget = -1; //检查级别 ，主要检测 级别是否达到 预定级别/ 23-9-2017

    /// <summary>
    /// Set true only for the three Survive weather missions in GetDatasByPara.
    /// </summary>
    public bool isPass;
}
