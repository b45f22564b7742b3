/*
 * Holds the current game mode and a table of on/off features derived from it. Initialize reads the
 * mode from LevelStartPreferences and fills a bool array indexed by Feature through one setup
 * method: Normal, Mob, or a shared one for the three versus modes. Any flag a setup method does
 * not set stays false, and a mode outside those five sets none. The static accessors read the
 * singleton's mode and array, so they reflect whatever mode that instance was initialized with.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviorSingleton<GameModeManager>
{
    /// <summary>
    /// Each value is an index into the features array, so the values must stay contiguous from 0;
    /// SIZE comes last and gives the array length, 37.
    /// </summary>
    private enum Feature
    {
        ALLOW_RESURRECT = 0,
        ALLOW_CONSUMABLES = 1,
        ALLOW_CREATE_NPCS = 2,
        ALLOW_REAPER = 3,
        SHOW_DIFFICULTY_HINT = 4,
        SHOW_FRIEND_HIGHSCORE = 5,
        SHOW_SCORE = 6,
        SHOW_INTRODUCTION = 7,
        SHOW_ADRENALINE_BAR = 8,
        SHOW_BONUS_NOTIFICATIONS = 9,
        SHOW_SKULLIES = 10,
        SHOW_CONSUMABLES = 11,
        SHOW_VEHICLE_FUEL = 12,

        ALLOW_ITEM_PORTAL = 13,
        ALLOW_ITEM_MYSTERY_BOX = 14,
        ALLOW_ITEM_BUCK = 15,
        ALLOW_ITEM_SHIELD = 16,
        ALLOW_ITEM_LIFE = 17,
        ALLOW_ITEM_TREASURE = 18,
        ALLOW_ITEM_POINTS = 19,
        ALLOW_ITEM_WARP = 20,

        ALLOW_VEHICLES = 21,
        ALLOW_FLYING_BIRDS = 22,
        ALLOW_WEATHERS = 23,

        ALLOW_MISSIONS = 24,

        ALLOW_AUTOMATIC_DECORATIONS = 25,
        ALLOW_AUTOMATIC_BREAKABLES = 26,
        ALLOW_AUTOMATIC_TRAPS = 27,
        ALLOW_AUTOMATIC_BOUNDARY_MARKERS = 28,
        ALLOW_AUTOMATIC_NITROS = 29,

        VEHICLES_CONSUME_FUEL = 30,

        ALLOW_COIN_ADDITION = 31,
        ALLOW_SCORE_ADDITION = 32,

        ALLOW_VIRTUAL_SKILL_UPGRADE = 33,
        ALLOW_PROP_NO_UPGRADE = 34,

        ALLOW_BEGIN_SKILL_STATE = 35,

        ALLOW_VERSUS_RANDOM_VERHICLE = 36,

        SIZE
    }

    GameMode mode;
    /// <summary>
    /// Every entry starts false; only the setup method for the mode sets entries.
    /// </summary>
    bool[] features = new bool[(int)Feature.SIZE];

    protected override void Initialize()
    {
        // mode is not assigned anywhere else in this class, so later changes to
        // LevelStartPreferences.GameMode are not picked up by this instance.
        mode = LevelStartPreferences.GameMode;
        InitMode();
    }

    private void InitMode()
    {
        // Any other GameMode leaves every feature false, so every accessor returns false.
        switch (mode)
        {
            case GameMode.Normal:
                InitNormal();
                break;
            case GameMode.Mob:
                InitMob();
                break;
            case GameMode.VersusSinglePlayer:
            case GameMode.VersusMultiplayerSendMatch:
            case GameMode.VersusMultiplayerReplyMatch:
                InitVersus();
                break;
        }
    }

    /// <summary>
    /// Turns on 29 features, including resurrection, every item type and the score display.
    /// Missions are set false, and automatic traps, boundary markers, nitros and the three skill
    /// flags that InitVersus sets stay false.
    /// </summary>
    private void InitNormal()
    {
        features[(int)Feature.ALLOW_RESURRECT] = true;
        features[(int)Feature.ALLOW_CONSUMABLES] = true;
        features[(int)Feature.ALLOW_CREATE_NPCS] = true;
        features[(int)Feature.ALLOW_REAPER] = true;
        features[(int)Feature.SHOW_DIFFICULTY_HINT] = true;
        features[(int)Feature.SHOW_FRIEND_HIGHSCORE] = true;
        features[(int)Feature.SHOW_SCORE] = true;
        features[(int)Feature.SHOW_INTRODUCTION] = true;
        features[(int)Feature.SHOW_ADRENALINE_BAR] = true;
        features[(int)Feature.SHOW_BONUS_NOTIFICATIONS] = true;
        features[(int)Feature.SHOW_SKULLIES] = true;
        features[(int)Feature.SHOW_CONSUMABLES] = true;
        features[(int)Feature.SHOW_VEHICLE_FUEL] = true;

        features[(int)Feature.ALLOW_ITEM_PORTAL] = true;
        features[(int)Feature.ALLOW_ITEM_MYSTERY_BOX] = true;
        features[(int)Feature.ALLOW_ITEM_BUCK] = true;
        features[(int)Feature.ALLOW_ITEM_SHIELD] = true;
        features[(int)Feature.ALLOW_ITEM_LIFE] = true;
        features[(int)Feature.ALLOW_ITEM_TREASURE] = true;
        features[(int)Feature.ALLOW_ITEM_POINTS] = true;
        features[(int)Feature.ALLOW_ITEM_WARP] = true;

        features[(int)Feature.ALLOW_VEHICLES] = true;
        features[(int)Feature.ALLOW_FLYING_BIRDS] = true;
        features[(int)Feature.ALLOW_WEATHERS] = true;

        features[(int)Feature.ALLOW_MISSIONS] = false;

        features[(int)Feature.ALLOW_AUTOMATIC_DECORATIONS] = true;
        features[(int)Feature.ALLOW_AUTOMATIC_BREAKABLES] = true;

        features[(int)Feature.VEHICLES_CONSUME_FUEL] = true;

        features[(int)Feature.ALLOW_COIN_ADDITION] = true;
        features[(int)Feature.ALLOW_SCORE_ADDITION] = true;
    }

    /// <summary>
    /// Turns on 13 features. Resurrection, consumable use, every item pickup, the score display,
    /// missions and coin and score addition stay false.
    /// </summary>
    private void InitMob()
    {
        features[(int)Feature.ALLOW_REAPER] = true;
        features[(int)Feature.SHOW_ADRENALINE_BAR] = true;
        features[(int)Feature.SHOW_BONUS_NOTIFICATIONS] = true;
        features[(int)Feature.SHOW_SKULLIES] = true;
        features[(int)Feature.SHOW_CONSUMABLES] = true;
        features[(int)Feature.SHOW_VEHICLE_FUEL] = true;
        features[(int)Feature.ALLOW_CREATE_NPCS] = true;
        features[(int)Feature.ALLOW_FLYING_BIRDS] = true;
        features[(int)Feature.ALLOW_WEATHERS] = true;
        features[(int)Feature.ALLOW_VEHICLES] = true;
        features[(int)Feature.ALLOW_AUTOMATIC_DECORATIONS] = true;
        features[(int)Feature.ALLOW_AUTOMATIC_BREAKABLES] = true;
        features[(int)Feature.VEHICLES_CONSUME_FUEL] = true;
    }

    /// <summary>
    /// Turns on 13 features, including the three skill flags that only this method sets. The five
    /// false assignments repeat the array default, and NPCs, birds, item pickups, resurrection and
    /// difficulty hints stay off.
    /// </summary>
    private void InitVersus()
    {
        features[(int)Feature.SHOW_BONUS_NOTIFICATIONS] = true;
        features[(int)Feature.ALLOW_CONSUMABLES] = true;
        features[(int)Feature.SHOW_CONSUMABLES] = true;
        features[(int)Feature.SHOW_INTRODUCTION] = true;
        features[(int)Feature.ALLOW_REAPER] = false;
        features[(int)Feature.ALLOW_AUTOMATIC_DECORATIONS] = false;
        features[(int)Feature.ALLOW_AUTOMATIC_TRAPS] = false;
        features[(int)Feature.ALLOW_AUTOMATIC_BOUNDARY_MARKERS] = false;
        features[(int)Feature.ALLOW_AUTOMATIC_NITROS] = false;
        features[(int)Feature.ALLOW_WEATHERS] = true;
        features[(int)Feature.SHOW_VEHICLE_FUEL] = true;
        features[(int)Feature.VEHICLES_CONSUME_FUEL] = true;
        features[(int)Feature.ALLOW_VEHICLES] = true;
        features[(int)Feature.ALLOW_COIN_ADDITION] = true;
        features[(int)Feature.ALLOW_SCORE_ADDITION] = true;
        features[(int)Feature.ALLOW_VIRTUAL_SKILL_UPGRADE] = true;
        features[(int)Feature.ALLOW_PROP_NO_UPGRADE] = true;
        features[(int)Feature.ALLOW_BEGIN_SKILL_STATE] = true;
    }

    /// <summary>
    /// Returns the mode fixed at Initialize.
    /// </summary>
    public static GameMode GetMode() { return MonoBehaviorSingleton<GameModeManager>.Instance.mode; }
    /// <summary>
    /// True for the single-player versus mode and both multiplayer versus modes.
    /// </summary>
    public static bool IsAnyVersusMode()
    {
        return MonoBehaviorSingleton<GameModeManager>.Instance.mode == GameMode.VersusSinglePlayer ||
            MonoBehaviorSingleton<GameModeManager>.Instance.mode == GameMode.VersusMultiplayerSendMatch ||
            MonoBehaviorSingleton<GameModeManager>.Instance.mode == GameMode.VersusMultiplayerReplyMatch;
    }
    /// <summary>
    /// Each accessor here returns one entry of the current instance's features array; resurrection
    /// is true only in Normal mode.
    /// </summary>
    public static bool AllowResurrect() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_RESURRECT]; }
    /// <summary>
    /// Consumables are allowed in Normal and versus but not in Mob.
    /// </summary>
    public static bool AllowConsumables() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_CONSUMABLES]; }
    /// <summary>
    /// NPC creation is on in Normal and Mob only.
    /// </summary>
    public static bool AllowCreateNpcs() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_CREATE_NPCS]; }
    /// <summary>
    /// The reaper is on in Normal and Mob; versus sets it false.
    /// </summary>
    public static bool AllowReaper() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_REAPER]; }
    /// <summary>
    /// The difficulty hint, friend high score and score display are true only in Normal mode.
    /// </summary>
    public static bool ShowDifficultyHint() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_DIFFICULTY_HINT]; }
    public static bool ShowFriendHighscore() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_FRIEND_HIGHSCORE]; }
    public static bool ShowScore() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_SCORE]; }
    public static bool ShowIntroduction()
    {
        if (!IsAnyVersusMode())
        {
            return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_INTRODUCTION];
        }
        else
        {
            // In versus the introduction also requires level 1: with the flag true and
            // CurrentLevelSelect 2, this returns false.
            return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_INTRODUCTION] && LevelStartPreferences.CurrentLevelSelect == 1;
        }
    }
    public static bool HasShowIntroduction()
    {
        // Depends only on player prefs, not on the mode: true when HasFnishedTutorial holds
        // exactly Has; any other value, or no key, returns false.
        if (PlayerPrefs.GetString("HasFnishedTutorial").Equals("Has"))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The adrenalin bar and skullies show in Normal and Mob; bonus notifications and consumables
    /// show in every mode group.
    /// </summary>
    public static bool ShowAdrenalineBar() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_ADRENALINE_BAR]; }
    public static bool ShowBonusNotifications() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_BONUS_NOTIFICATIONS]; }
    public static bool ShowSkullies() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_SKULLIES]; }
    public static bool ShowConsumables() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_CONSUMABLES]; }
    /// <summary>
    /// Fuel display is on in all three mode groups.
    /// </summary>
    public static bool ShowVehicleFuel() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.SHOW_VEHICLE_FUEL]; }
    /// <summary>
    /// Item pickups from here through AllowItemWarp are enabled only by InitNormal.
    /// </summary>
    public static bool AllowItemPortal() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_ITEM_PORTAL]; }
    public static bool AllowItemMysteryBox() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_ITEM_MYSTERY_BOX]; }
    public static bool AllowItemBuck() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_ITEM_BUCK]; }
    public static bool AllowItemShield() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_ITEM_SHIELD]; }
    public static bool AllowItemLife() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_ITEM_LIFE]; }
    public static bool AllowItemTreasure() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_ITEM_TREASURE]; }
    public static bool AllowItemPoints() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_ITEM_POINTS]; }
    public static bool AllowItemWarp() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_ITEM_WARP]; }
    /// <summary>
    /// Birds fly in Normal and Mob only.
    /// </summary>
    public static bool AllowFlyingBirds() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_FLYING_BIRDS]; }
    /// <summary>
    /// Weathers and vehicles are on in all three mode groups.
    /// </summary>
    public static bool AllowWeathers() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_WEATHERS]; }
    public static bool AllowVehicles() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_VEHICLES]; }
    /// <summary>
    /// Normal sets this false and no other setup method sets it, so it returns false in every mode.
    /// </summary>
    public static bool AllowMissions() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_MISSIONS]; }
    /// <summary>
    /// Automatic decorations and breakables are on in Normal and Mob; versus sets decorations
    /// false.
    /// </summary>
    public static bool AllowAutomaticDecorations() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_AUTOMATIC_DECORATIONS]; }
    public static bool AllowAutomaticBreakables() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_AUTOMATIC_BREAKABLES]; }
    /// <summary>
    /// No setup method sets traps, boundary markers or nitros true, so these three read false in
    /// every mode.
    /// </summary>
    public static bool AllowAutomaticTraps() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_AUTOMATIC_TRAPS]; }
    public static bool AllowAutomaticBoundaryMarkers() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_AUTOMATIC_BOUNDARY_MARKERS]; }
    public static bool AllowAutomaticNitros() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_AUTOMATIC_NITROS]; }
    /// <summary>
    /// Fuel consumption is on in all three mode groups.
    /// </summary>
    public static bool VehiclesConsumeFuel() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.VEHICLES_CONSUME_FUEL]; }
    /// <summary>
    /// Coin and score addition are on in Normal and versus but not in Mob.
    /// </summary>
    public static bool AllowCoinAddition() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_COIN_ADDITION]; }
    public static bool AllowScoreAddition() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_SCORE_ADDITION]; }
    /// <summary>
    /// Reads ALLOW_VIRTUAL_SKILL_UPGRADE; like the next two skill accessors, it is true only in the
    /// versus modes.
    /// </summary>
    public static bool AllowSkillUpgrade() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_VIRTUAL_SKILL_UPGRADE]; }
    public static bool AllowSkillState() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_BEGIN_SKILL_STATE]; }
    public static bool AllowPropNoUpgrade() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_PROP_NO_UPGRADE]; }
    /// <summary>
    /// Reads ALLOW_VERSUS_RANDOM_VERHICLE, which none of the three setup methods assigns, so it
    /// holds the array default of false.
    /// </summary>
    public static bool AllowVersusRandomVehicle() { return MonoBehaviorSingleton<GameModeManager>.Instance.features[(int)Feature.ALLOW_VERSUS_RANDOM_VERHICLE]; }
}
