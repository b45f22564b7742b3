/*
 * Tracks player progress in two separate ways. A star counter gains one star per mission completed
 * while enabled, and when InGame also one per already completed active mission at Reset. Filling
 * the star count for a level raises the level and may report platform achievements, and Save
 * writes the counters to GameData and rereads them. Separately, OfferPlayerExp computes the
 * experience a run earns from distance or versus stage, difficulty and the level bonus.
 * PlayerUpgrade raises PlayerLevel from the loaded level table once PlayerExp allows it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelUpManager : MonoBehaviorSingleton<LevelUpManager>
{

    public bool InGame;

    //levelup achievements
    public string[] achievements;
    public string[] achievementsAndroid;
    public string[] achievementsBlackBerry;

    public int[] achievementLevels;

    private int currentLevel;
    private int currentXP;
    private int lastLevel;
    private int lastXP;
    private int totalXPEarned;
    private LevelUpInfo[] mylevelupinfos;
    private LevelUpInfo currentLevelInfo;
    public LevelUpInfo CurrentLevelInfo {
        get { return currentLevelInfo; }
    }
    protected override void Initialize() {
        mylevelupinfos = ItemsLoader.Load<LevelUpInfo>("LevelUpData/levelupinfo");
        currentLevelInfo = GetLeveInfoById(GameDataBase<GameData>.Instance.PlayerLevel);
        Reset();
    }
    void OnEnable() {
        if (MissionsManager.IsAvailable()) {
            MissionsManager.Instance.OnMissionCompleted += OnMissionCompleted;
        }
    }
    void OnDisable() {
        if (MissionsManager.IsAvailable()) {
            MissionsManager.Instance.OnMissionCompleted -= OnMissionCompleted;
        }
    }
    /// <summary>
    /// Linear search over the loaded table; returns null when no entry has that level id.
    /// </summary>
    public LevelUpInfo GetLeveInfoById(int id) {
        foreach (LevelUpInfo info in mylevelupinfos) {
            if (info.level_id == id) {
                return info;
            }
        }
        return null;
    }
    public float GetOfferPlayerExp() {
       return  OfferPlayerExp();
    }
    /// <summary>
    /// Walks the table in order and stops at the first entry whose exp_current + exp_need exceeds
    /// PlayerExp. Only if that entry's level is above PlayerLevel does PlayerLevel jump straight to
    /// it, returning true.
    /// </summary>
    public bool PlayerUpgrade() {
        float exp = OfferPlayerExp();
        foreach (LevelUpInfo info in mylevelupinfos) {
            if (GameDataBase<GameData>.Instance.PlayerExp < info.exp_current + info.exp_need) {
                if (GameDataBase<GameData>.Instance.PlayerLevel < info.level_id) {
                    print(info.level_id);
                    currentLevelInfo = info;
                    GameDataBase<GameData>.Instance.PlayerLevel = info.level_id;
                    print("Upgrade:" + GameDataBase<GameData>.Instance.PlayerLevel);
                    return true;
                }
                print("Upgrade Need Exp:" + (currentLevelInfo.exp_current + currentLevelInfo.exp_need - GameDataBase<GameData>.Instance.PlayerExp));
                return false;
            }
        }
        return false;
        
    }
    /// <summary>
    /// Rereads currentLevelInfo from PlayerLevel first; if no entry matches, the previous one is
    /// kept.
    /// </summary>
    float OfferPlayerExp() {
        foreach (LevelUpInfo info in mylevelupinfos) {
            if (info.level_id == GameDataBase<GameData>.Instance.PlayerLevel) {
                currentLevelInfo = info;
            }
        }
        float levelbonus = currentLevelInfo.level_bonus;
        float currentdifficult = 0;
        float exp = 0;
        int currentstage = 1;
        float currentDistance = 0;

        if (GameModeManager.IsAnyVersusMode()) {
            currentdifficult = VersusManager.Instance.CurrentLevelDataInfo.Difficulty;
            currentstage = LevelStartPreferences.CurrentLevelSelect;
            // Example: stage 2, difficulty 1 and level_bonus 0.5 give (300 + 400) * ((1 + 1) * 0.5
            // + 1) = 700 * 2 = 1400.
            exp = (300 + 200 * currentstage) * ((currentdifficult + 1) * levelbonus + 1);
        } else {
            currentdifficult = (int)LevelStartPreferences.Difficulty;

            currentDistance = CharHelper.GetAvatar().physics.lastChunkBelowHitInfo.pathDistanceAbsolute;
            // Example: path distance 1500, difficulty 0 and level_bonus 0.5 give 150 * (1 * 0.5 +
            // 1) = 225.
            exp = currentDistance / 10 * ((currentdifficult + 1) * levelbonus + 1);
        }
        print("Stsge:" + currentstage + "  dif:" + currentdifficult + "  distance:" + currentDistance + "  LevelBouns:" + levelbonus + "  Exp:" + exp);
        return exp;
    }
    /// <summary>
    /// Stars needed to leave each level, indexed from level 0; the entry count must equal
    /// Level_Count.
    /// </summary>
    private static int[] XPCountPerLevel = new int[Level_Count]
	{
		3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4,
		4, 4, 4, 4, 4, 5, 5, 5, 5, 5, 5,
		5, 5, 5, 6, 6, 6, 6, 6
	};
    public const int Level_Count = 30;
    /// <summary>
    /// Drops unsaved progress by reloading level and XP from GameData into both the last and
    /// current counters. In game it then replays one star per completed active mission, which can
    /// level up again.
    /// </summary>
    void Reset() {
        totalXPEarned = 0;
        if (GameDataBase<GameData>.Instance != null) {
            lastLevel = GameDataBase<GameData>.Instance.Level;
            lastXP = GameDataBase<GameData>.Instance.CurrentXP;

            currentLevel = GameDataBase<GameData>.Instance.Level;
            currentXP = GameDataBase<GameData>.Instance.CurrentXP;
        }

        if (InGame) {
            List<Mission> mission = MissionsManager.Instance.GetActiveMissionsCompleted();
            if (mission != null) {
                for (int i = 0; i < mission.Count; i++) {
                    AddStar();
                }
            }
        }
    }
	/// <summary>
	/// Levels outside 0..29 use the last entry; for example level 40 and level -1 both need 6.
	/// </summary>
	public static int GetXPCountForLevel(int level)
	{
		if(level >= 0 && level < XPCountPerLevel.Length)
		{
			return XPCountPerLevel[level];
		}
		return XPCountPerLevel[XPCountPerLevel.Length - 1];
	}


    /// <summary>
    /// Based on LastLevel, the level read at the last Reset, not on currentLevel, so several
    /// level-ups in one session all use the starting level's count.
    /// </summary>
    public int XP_Count
    {
        get
        {
            if (LastLevel >= 0 && LastLevel < XPCountPerLevel.Length)
            {
                return XPCountPerLevel[LastLevel];
            }
            return XPCountPerLevel[XPCountPerLevel.Length - 1];
        }
    }
    public int CurrentLevel
    {
        get { return currentLevel; }
    }
    public int CurrentXP
    {
        get { return currentXP; }
    }
    public int LastLevel
    {
        get { return lastLevel; }
        set { lastLevel = value; }
    }
    public int LastXP
    {
        get { return lastXP; }
        set { lastXP = value; }
    }
    public int TotalXPEarned
    {
        get { return totalXPEarned; }
        set { totalXPEarned = value; }
    }
    void AddStar() {
        // Example: with LastLevel 0 the count is 3, so the third star resets currentXP to 0,
        // raises currentLevel and calls OnLevelUp.
        currentXP++;
        totalXPEarned++;

        if (CurrentXP >= XP_Count)
        {
            currentXP = 0;
            currentLevel++;
            OnLevelUp();
        }
    }

    //存储玩家等级
    public void SaveLevel()
    {
        // Writes only the level; CurrentXP in GameData is left as it was.
        if (GameDataBase<GameData>.Instance.Level != currentLevel)
        {
            GameEventDispatcher.Dispatch(this, new LevelUpEvent(currentLevel));
        }
        GameDataBase<GameData>.Instance.Level = currentLevel;



    }
    public void Save() {
        if (GameDataBase<GameData>.Instance.Level != currentLevel) {
            GameEventDispatcher.Dispatch(this, new LevelUpEvent(currentLevel));
            
        }
        GameDataBase<GameData>.Instance.CurrentXP = currentXP;
        GameDataBase<GameData>.Instance.Level = currentLevel;

        if(MissionsManager.IsAvailable()) {
            MissionsManager.Instance.SaveMissionsStateToGameData();
        }

        // Reloads from GameData, so lastLevel and lastXP catch up with the values just saved.
        Reset();
    }
    public void OnLevelUp()
    {
        // achievementLevels and achievementsAndroid are parallel arrays; only reaching a level
        // listed in achievementLevels reports anything.
        int currentAchievementIndex = Array.IndexOf(achievementLevels, CurrentLevel); 
        if (currentAchievementIndex != -1) {
            string achievementString = string.Empty;
            achievementString = achievementsAndroid[currentAchievementIndex];
            if (Social.localUser != null && Social.localUser.authenticated) {
                Social.ReportProgress(achievementString, 100.0f, OnAchievementReported);
                // After reporting the new achievement, loads the player's achievements and
                // re-reports each earlier one in the list that is not yet completed. Nothing is
                // re-reported when the loaded list is empty.
                Social.LoadAchievements(
                    (UnityEngine.SocialPlatforms.IAchievement[] currentAchievements) => {
                        if (currentAchievements.Length > 0) {
                            for (int i = 0; i < currentAchievementIndex; i++) {
                                bool completed = false;
                                foreach (UnityEngine.SocialPlatforms.IAchievement achievement in currentAchievements) {
                                    if (achievement.id == achievementsAndroid[i] && achievement.completed) {
                                        completed = true;
                                    }
                                }

                                if (!completed) {
                                    Social.ReportProgress(achievementsAndroid[i], 100.0f, OnAchievementReported);
                                }
                            }
                        }
                    }
                );
            }
        }
    }
    public void OnAchievementReported (bool state) {
        Debug.Log("ACHIEVEMENT REPORTED: " + state);
    }

    void OnMissionCompleted(Mission mission, bool isSkip)
    {
        AddStar();
    }

    //unlocked by awards
    private DifficultyType unlockedDiff;
    /// <summary>
    /// Scans the bonus rewards of levels 0 through CurrentLevel inclusive and keeps the highest
    /// UnlockDiffLevel difficulty, starting from Easy and comparing DifficultyType values by their
    /// order.
    /// </summary>
    public DifficultyType UnlockedLevel
    {
        get
        {
            Debuger.Log("获取UnlockedLevel");
            unlockedDiff = DifficultyType.Easy;
            for (int i = 0; i <= LevelUpManager.Instance.CurrentLevel; i++)
            {
                RewardsManager.Reward reward = RewardsManager.Instance.GetBonusReward(i);
                if (reward != null && reward.Type == RewardsManager.RewardType.UnlockDiffLevel && reward.Difficulty > unlockedDiff)
                {
                    unlockedDiff = reward.Difficulty;
                }
            }
            return unlockedDiff;

        }
    }

}
