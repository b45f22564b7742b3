/*
 * Runs one play session. Start sets the frame rate, resets the run and listens for GUI state
 * changes. Reset(bool) resets every subsystem in a set order and restarts both clocks. EndGame and
 * EndGameNoResurrect choose the next screen from the game mode and the outcome, and Resurrect
 * brings the avatar back to the Hud. Play time counts unscaled real time per frame, race time
 * counts physics steps, and both stop while PauseManager.Pause is set. The clock fields are static
 * and so shared by every caller; after a versus reset the race clock stays held until EarlyStart
 * resumes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLogic : MonoBehaviorSingleton<GameLogic>
{
    public delegate void OnGameReset();
    /// <summary>
    /// Raised near the end of Reset, after every manager is reset and before the clocks are zeroed
    /// a second time; with no subscriber it stays null, which the null check in Reset allows.
    /// </summary>
    public OnGameReset OnResetEvent;

    static float playTime = 0;
    /// <summary>
    /// Real time at the last play-time update; each update measures its delta from here.
    /// </summary>
    static float lastPlayTimer = 0;
    /// <summary>
    /// Set by PauseRaceTime and cleared by ResumeRaceTime and ResetRaceTime; while it is set,
    /// FixedUpdate leaves raceTime unchanged.
    /// </summary>
    static bool raceTimePaused = false;
    static float raceTime = 0;

    public static float PlayTime { get { return playTime; } }
    public static float RaceTime { get { return raceTime; } set { raceTime = value; } }
    /// <summary>
    /// Write-only: assigning subtracts from the race time. With raceTime 30.5, setting
    /// ChangeRaceTime = 2 leaves 28.5; a negative value adds instead.
    /// </summary>
    public static float ChangeRaceTime { set { raceTime -= value; } }
    public static bool RaceTimePaused { get { return raceTimePaused; } }

    /// <summary>
    /// Static, so it keeps its value beyond this instance; it becomes true once Start runs.
    /// </summary>
    static bool started = false;
    /// <summary>
    /// Per instance, so the Mob description opens on the first Mob reset of this object only, not
    /// on later retries.
    /// </summary>
    bool mobDescriptionShown = false;

    public static bool Started { get { return started; } }

    PlayerAvatar _player;

    /// <summary>
    /// Set by Resurrect and consumed by MyFuHuo, which runs EarlyStart once more and then clears
    /// it.
    /// </summary>
    bool FuHuoCall = false;
    /// <summary>
    /// Shop item picked by ShowChaozhi; callback reads its Id when the player accepts the offer.
    /// </summary>
    ItemInfo item;
    /// <summary>
    /// Holds at most the last ten scores given to RegisterDeathScore, oldest first.
    /// </summary>
    List<int> deathScores = new List<int>();

    public void Start()
    {
        started = true;
        // Targets 60 frames per second; a sleepTimeout of -1 is Unity's never-sleep value, so the
        // screen stays on during play.
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = -1;
        // The parameterless Reset counts as a new game, so the first load also raises the plays
        // count.
        Reset();
        MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState += OnChangeState;
    }

    /// <summary>
    /// Back on the Hud from a pause menu, the run goes on after the countdown.
    /// </summary>
    void OnChangeState(string state)
    {
        if (state == "Hud" && PauseManager.Pause)
        {
            MonoBehaviorSingleton<PauseManager>.Instance.ResumeWithCountDown();
            // The Hud's timed reward goes on where the pause button stopped it.
            if (GetReward.Instance && GetReward.Instance.IsPause)
            {
                GetReward.Instance.IsPause = false;
                GetReward.Instance.IsTiming = true;
            }
        }
    }

    /// <summary>
    /// Shared across instances; within this class only WaitGiftShow reads it, and only to log it.
    /// </summary>
    public static AvatarDeathType _DeathType = AvatarDeathType.None;   

    public void Reset()
    {
        // Always treated as a new game; use Reset(false) to restart without counting a play.
        bool newGame = true;
        Reset(newGame);
    }

    public void Reset(bool newGame)
    {
        // Sync is switched off only when its singleton is available, so a scene without a sync
        // manager still resets.
        if (MonoBehaviorSingleton<GD_SyncManager>.IsAvailable())
        {
            MonoBehaviorSingleton<GD_SyncManager>.Instance.SetEnable(false);
        }

        // The clocks are zeroed here and again after OnResetEvent. The second pass drops the real
        // time the resets themselves took, including the collection below, and undoes any
        // race-time change made during the reset.
        ResetPlayTime();
        ResetRaceTime();

        MonoBehaviorSingleton<LightningPool>.Instance.Reset();
        MonoBehaviorSingleton<FlashFX>.Instance.Reset();
        MonoBehaviorSingleton<LightingManager>.Instance.Reset();
        MonoBehaviorSingleton<FogShaderManager>.Instance.ResetFogSettings();
        MonoBehaviorSingleton<ParticleSystemManager>.Instance.Reset();

        // Changed accessories force vehicles and character visuals to be rebuilt before the avatar
        // and track are reset; Unload further down runs whether or not this block ran.
        if (MonoBehaviorSingleton<AccessoryManager>.Instance.IsDirty())
        {
            MonoBehaviorSingleton<VehicleFactory>.Instance.ReloadVehicles();
            MonoBehaviorSingleton<LightingManager>.Instance.ClearCharacterMaterials();

            MonoBehaviorSingleton<CharHelper>.Instance.Rebuild();
            MonoBehaviorSingletonGUI3D<AvatarHeadGUI>.Instance.Rebuild();
        }

        MonoBehaviorSingleton<DifficultyParameters>.Instance.Reset();
        MonoBehaviorSingleton<NpcManager>.Instance.Reset();
        MonoBehaviorSingleton<ReaperManager>.Instance.Reset();
        MonoBehaviorSingleton<WeatherManager>.Instance.Reset();
        MonoBehaviorSingleton<PowerUpManager>.Instance.Reset();
        MonoBehaviorSingleton<CameraWeatherEffects>.Instance.Reset();
        MonoBehaviorSingleton<MissionsManager>.Instance.SessionStarted();
        MonoBehaviorSingleton<MobMissionManager>.Instance.SessionStarted();
        MonoBehaviorSingleton<VersusManager>.Instance.SessionStarted();
        MonoBehaviorSingleton<BirdManager>.Instance.Reset();
        MonoBehaviorSingleton<AirThingsSpawnerManager>.Instance.Reset();
        CharHelper.GetAvatar().Reset();
        MonoBehaviorSingleton<InGameMusicMgr>.Instance.Reset();

        MonoBehaviorSingleton<TrackManager>.Instance.Reset();

        AccelerationManager.Instance.ResetCD();

        MonoBehaviorSingleton<ItemPlacerManager>.Instance.Reset();
        MonoBehaviorSingleton<DecorationManager>.Instance.Reset();

        // Runs after the track, item placers and decorations are reset and before the player is
        // placed on the fresh track.
        MemoryUtils.DoGC();

        MonoBehaviorSingleton<TrackManager>.Instance.SetupPlayerPosition();

        MonoBehaviorSingleton<GhostManager>.Instance.Reset();

        MonoBehaviorSingletonGUI3D<LifeLostManager>.Instance.Reset();

        MonoBehaviorSingleton<SoundManager>.Instance.ResumeAllFx();

        // In Mob mode the first reset of this instance pauses the game and opens the description
        // screen; later resets skip this because mobDescriptionShown stays true.
        if (GameModeManager.GetMode() == GameMode.Mob && (!mobDescriptionShown))
        {
            mobDescriptionShown = true;
            MonoBehaviorSingleton<PauseManager>.Instance.SetPause(true);
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMobDescription", false);
        }

        MonoBehaviorSingleton<EarlyStartManager>.Instance.Reset();
        MonoBehaviorSingleton<ScreenSplatManager>.Instance.Reset();

        MonoBehaviorSingleton<AccessoryManager>.Instance.Unload();
        MonoBehaviorSingleton<IntroductionManager>.Instance.Reset();
        MonoBehaviorSingleton<SunCycleManager>.Instance.Reset();

        LevelStartPreferences.ResetDirty();
        MonoBehaviorSingleton<IntroductionManager>.Instance.SetupIntroductionPlacement();

        if (newGame)
        {
            ConfigParams.Instance.IncrementPlaysCount();
        }

        // Subscribers run after all managers are reset but before the final clock reset, so any
        // timing they change is cleared.
        if (OnResetEvent != null)
        {
            OnResetEvent();
        }

        ResetPlayTime();
        ResetRaceTime();

        // Versus runs start with the race clock held; EarlyStart resumes it for an avatar waiting
        // at the start in the Versus level.
        if (GameModeManager.IsAnyVersusMode())
        {
            PauseRaceTime();
        }
    }

    public void Update()
    {
        // Play time advances once per rendered frame, using real time.
        UpdatePlayTime();
    }

    public void FixedUpdate()
    {
        // Race time advances once per physics step. Inside FixedUpdate, Unity's Time.deltaTime is
        // the fixed step, so race time follows Time.timeScale.
        UpdateRaceTime();
    }

    static void ResetPlayTime()
    {
        playTime = 0.0f;
        lastPlayTimer = Time.realtimeSinceStartup;
    }

    static void UpdatePlayTime()
    {
        // The delta is taken every frame, even while paused, so paused time is dropped rather than
        // added later. After a 5 s pause, only the first unpaused frame's delta (about 0.017 s at
        // 60 fps) is counted.
        float deltaTime = Time.realtimeSinceStartup - lastPlayTimer;
        lastPlayTimer = Time.realtimeSinceStartup;

        if (!PauseManager.Pause)
        {
            playTime += deltaTime;
        }
    }

    static void ResetRaceTime()
    {
        raceTime = 0.0f;
        // Also lifts any hold left from the previous run.
        raceTimePaused = false;
    }

    public static void PauseRaceTime()
    {
        raceTimePaused = true;
    }

    public static void ResumeRaceTime()
    {
        raceTimePaused = false;
    }

    static void UpdateRaceTime()
    {
        // Race time stops for the pause menu, for an explicit hold, or once the avatar's
        // versusEndHit flag is set, so a finished race keeps its final time.
        if (!PauseManager.Pause && !raceTimePaused && !CharHelper.GetAvatar().flags.versusEndHit)
        {
            raceTime += Time.deltaTime;
        }
    }

    public void EarlyStart()
    {
        Debug.Log("冲刺" + (CharHelper.GetAvatarFlags() == null));
        Debug.Log(CharHelper.GetAvatarState() + "  " + PauseManager.Pause + "  " + raceTimePaused);
        // Only an avatar still waiting for a versus start in the level named Versus begins its
        // race here: the finished flag is cleared, the race clock resumes, and the avatar and
        // ghost start together.
        if (CharHelper.GetAvatarState() == ActionCode.WAITING_VERSUS_START && Application.loadedLevelName.Equals("Versus"))
        {
            Debug.Log("竞赛恢复——————————————————————————");
            MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusFinished = false;            
            ResumeRaceTime();
            CharHelper.GetAvatar().StartRace();
            MonoBehaviorSingleton<GhostManager>.Instance.StartRace();            
        }
        // The warp boost applies in every case, using the avatar's early-start duration and speed;
        // Resurrect and MyFuHuo also reach this method.
        CharHelper.GetAvatarFlags().WarpHit(CharHelper.GetAvatar().attributes.EarlyStartDuration, CharHelper.GetAvatar().attributes.EarlyStartSpeed, true);
    }

    void InitGameData()
    {
    }

    //复活
    public void Resurrect()
    {
        // A resurrected run counts as a victory for the IsVictory checks in EndGame and
        // EndGameNoResurrect.
        MonoBehaviorSingleton<VersusManager>.Instance.IsVictory = true;

        CharHelper.GetAvatar().flags.RefreshData();

        // Shop items 200 and 203 each gain one count, and the new count is written to GameData
        // through PurchaseItem along with the item's upgrades. For example, a count of 2 becomes 3
        // and PurchaseItem receives 3.
        MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(200).Count++;
        GameDataBase<GameData>.Instance.PurchaseItem(200, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(200).Upgrades, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(200).Count);
        MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(203).Count++;
        GameDataBase<GameData>.Instance.PurchaseItem(203, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(203).Upgrades, MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(203).Count);
        Debug.Log("复活");
        // Restarts the Hud reward timer that WaitGiftShow stopped when the run ended.
        if (GetReward.Instance)
        {
            GetReward.Instance.IsTiming = true;
        }

        MissionEventFactory.DispatchMissionEvent("resurrectused", 1);



        //lifecount reset.
        PlayerAvatar a = CharHelper.GetAvatar();
        (a.inventory as PlayerInventory).lives = a.inventory.GetMaxLives();

        // Lives were refilled to the inventory maximum just above; this flag marks the avatar as
        // having come back.
        a.flags.resurrected = true;

        // Clears the pause and resumes the effects that EndGame paused, before the avatar enters
        // the respawn state.
        MonoBehaviorSingleton<PauseManager>.Instance.SetPause(false);
        MonoBehaviorSingleton<SoundManager>.Instance.ResumeAllFx();
        a.avatarStateMachine.SwitchTo(ActionCode.RESPAWNING);
        EarlyStart();

        // MyFuHuo runs EarlyStart a second time only while this flag is set.
        FuHuoCall = true;
        MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ExecuteTransition("GoHud");
    }

    void MyFuHuo()
    {
        Debug.Log("MyFuHuo()");
        // The flag is cleared before EarlyStart, so repeated calls after one Resurrect do nothing.
        if (FuHuoCall)
        {
            FuHuoCall = false;
            EarlyStart();
        }
    }

    void ShowChaozhi()
    {
        // Picks the gift popup from the trial character's Id: 20 shows Gift_Chaozhi1 with shop
        // item 9109, and 19 shows Gift_Chaozhi2 with item 9110. Any other Id shows no popup and
        // starts no transition.
        switch (Experience.experinceCharacter.Id)
        {
            case 20:
                GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1", new GUI3DPopupManager.OnCloseCallback(callback));
                item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9109);
                Debug.Log("推送雪人礼包");
                break;
            case 19:
                GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2", new GUI3DPopupManager.OnCloseCallback(callback));
                item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9110);
                Debug.Log("推送恶魔礼包");
                break;
            default:
                break;
        }
    }

    void callback(GUI3DPopupManager.PopupResult result)
    {
        // The trial character is swapped back before either choice, so the previously equipped
        // character is active again.
        Experience.RecoverCharacter();
        // Both paths end at GoSelectLevel_Map: directly on any answer other than yes, or through
        // PurchaseCall, which ignores the purchase result.
        if (result == GUI3DPopupManager.PopupResult.RESULT_YES)
        {
            MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(item.Id, PurchaseCall);
        }
        else
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoSelectLevel_Map", false);
        }
    }

    public void PurchaseCall(ShopBase<Shop>.PurchaseResult res, string str)
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoSelectLevel_Map", false);
    }

    public void EndGame()
    {
        // Effects stay paused until Reset or Resurrect resumes them.
        MonoBehaviorSingleton<SoundManager>.Instance.PauseAllFx();
        // The Hud's timed reward stops with the run (Resurrect starts it again).
        WaitGiftShow();

        // The next screen depends on the mode; the bookkeeping after the switch runs in every
        // case.
        switch (GameModeManager.GetMode())
        {
            case GameMode.Mob:
                // Mob runs add the collected coins and bucks here, before the result screen.
                PlayerAccount.GameData.PlayerSoftCash += CharHelper.GetAvatarFlags().collectedCoins;
                PlayerAccount.GameData.PlayerHardCash += CharHelper.GetAvatarFlags().collectedBucks;
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMobResult", true);
                break;

            case GameMode.VersusSinglePlayer:
                Debug.Log(CharHelper.GetAvatarAlive() + " **********************************   VersusSinglePlayer  " + MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusWon);
                // A surviving winner goes to the results; in trial mode a victory shows the gift
                // offer instead.
                if (CharHelper.GetAvatarAlive() && MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusWon)
                {
                    if (Experience.IsExperience)
                    {
                        if (MonoBehaviorSingleton<VersusManager>.Instance.IsVictory)//胜利
                        {
                            ShowChaozhi();
                        }
                        else
                        {
                            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusResult", true);
                        }
                    }
                    else
                    {
                        // Outside trial mode, a victory refunds the level's Strength to
                        // PlayerStrength unless EndlessStrength is set. For example, Strength 5
                        // added to PlayerStrength 10 gives 15.
                        if (MonoBehaviorSingleton<VersusManager>.Instance.IsVictory && !GameDataBase<GameData>.Instance.EndlessStrength)
                        {
                            LevelDataInfo levelInfo = LevelsDataManager.Instance.GetLevelDataById(LevelStartPreferences.CurrentLevelSelect);
                            GameDataBase<GameData>.Instance.PlayerStrength += levelInfo.Strength;
                            Debug.LogError(LevelStartPreferences.CurrentLevelSelect + "  恢复体力值   " + levelInfo.Strength);
                        }
                        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusResult", true);
                    }
                }
                else
                {
                    // A loss or death offers resurrection only once lives reach zero; otherwise no
                    // transition is started here.
                    if (CharHelper.GetAvatar().inventory.GetLives() <= 0)
                    {
                        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoResurrect", true);
                    }
                }
                break;

            case GameMode.VersusMultiplayerSendMatch:
                if (MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusWon)
                {
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusMultiplayerSendMatch", true);
                }
                else
                {
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusTryAgain", true);
                }
                break;

            case GameMode.VersusMultiplayerReplyMatch:
                Debug.Log("**********************************   VersusMultiplayerReplyMatch");
                // The reply side sees the result when it won, when a versusEndHitRaceTimeMs above
                // 0 shows it reached the end, or when no retries remain; otherwise it is offered
                // another try.
                if (MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusWon ||
                    CharHelper.GetAvatarFlags().versusEndHitRaceTimeMs > 0 ||
                    MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusMultiplayer.matchData.GetReceiverRetriesLeft() == 0)
                {
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusResult", true);
                }
                else
                {
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusTryAgain", true);
                }
                break;

            default:
                {
                    // When MainMenuQuit.isDianxin holds and MM.GetMSICardID() returns 3,
                    // resurrection is always offered; the break leaves the switch, so the shared
                    // bookkeeping below still runs.
                    if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
                    {
                        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoResurrect", true);
                        break;
                    }

                    // Otherwise three resurrections are allowed: with 0, 1 or 2 used, the
                    // resurrect screen opens; with 3 used, the final result opens.
                    if (CharHelper.GetAvatar().flags.numberOfUsedResurrects < 3)
                    {
                        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoResurrect", true);                                                                  
                    }
                    else
                    {
                        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoResult", true);
                    }
                    break;
                }
        }

        // Every EndGame call counts as a death, including ones that lead to a resurrection.
        ConfigParams.Instance.IncrementDeathsCount();

        if (MonoBehaviorSingleton<MissionsManager>.IsAvailable())
        {
            MonoBehaviorSingleton<MissionsManager>.Instance.SaveMissionsStateToGameData();
        }

        VersusMatchListUpdater.TryToUpdateList();
    }

    void WaitGiftShow()
    {
        AccelerationManager.Instance.HideText();
        // The null check lets this run in scenes without a GetReward.
        if (GetReward.Instance)
        {
            GetReward.Instance.IsTiming = false;
        }
        Debug.Log("死亡类型 ： " + _DeathType);
    }

    void OnCloseBuyPopup(GUI3DPopupManager.PopupResult result)
    {
        Debug.Log("礼包弹框回调" + result);
        // Only a yes answer opens the Processing popup; any other result does nothing.
        if (result == GUI3DPopupManager.PopupResult.RESULT_YES)
        {
            GUI3DPopupManager.Instance.ShowPopup("Processing");
        }
    }

    public void EndGameNoResurrect()
    {
        Debug.Log("结束游戏");
        //隐藏梯子目标
        if (VersusMissionTarget.Instance)
        {
            VersusMissionTarget.Instance.SetStarState(true, false);
        }

        if (BonusShowManager.Instance)
        {
            BonusShowManager.Instance.InItData();
        }


        // Coins and bucks collected this run are added to GameData; this step is skipped when no
        // GameData instance exists.
        if (GameDataBase<GameData>.Instance != null)
        {
            AvatarFlags avatarFlags = CharHelper.GetAvatarFlags();
            GameDataBase<GameData>.Instance.PlayerSoftCash += avatarFlags.collectedCoins;
            GameDataBase<GameData>.Instance.PlayerHardCash += avatarFlags.collectedBucks;
        }

        // Modes other than single-player versus go to the mystery box screen, with its pickup
        // sound, when at least one box was collected; otherwise they go straight to the results.
        if (GameModeManager.GetMode() != GameMode.VersusSinglePlayer)
        {
            if (CharHelper.GetAvatarFlags().collectedMysteryBoxes > 0)
            {
                MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_PICKUP_MYSTERY_BOX);
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMysteryBox", true);
            }
            else
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoResult", true);
            }
        }
        else
        {
            // Same Strength refund as in EndGame's non-trial versus branch.
            if (MonoBehaviorSingleton<VersusManager>.Instance.IsVictory && !GameDataBase<GameData>.Instance.EndlessStrength)
            {
                LevelDataInfo levelInfo = LevelsDataManager.Instance.GetLevelDataById(LevelStartPreferences.CurrentLevelSelect);
                GameDataBase<GameData>.Instance.PlayerStrength += levelInfo.Strength;
                Debug.LogError(LevelStartPreferences.CurrentLevelSelect + "  恢复体力值   " + levelInfo.Strength);
            }
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusResult", true);
        }

        // The score is saved last, after the screen transition has been requested.
        CharHelper.GetAvatar().score.SaveScore();
    }

    public void OnDisable()
    {
        if (GameDataBase<GameData>.Instance != null)
        {
            // Unity calls OnDisable when the component is disabled or destroyed, so currency and
            // strength changes made during play are written out then.
            GameDataBase<GameData>.Instance.Save();
        }
    }

    bool TryToPause()
    {
        Debug.Log("尝试暂停**********************************");
        // Pauses only from the Hud with a live avatar and no tutorial, introduction, popup or SDK
        // display active, and returns whether it paused; otherwise nothing changes.
        if (!PauseManager.Pause
            && CharHelper.GetAvatarAlive()
            && !MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive
            && !MonoBehaviorSingleton<IntroductionManager>.Instance.IsIntroductionActive()
            && MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ActiveGUI == "Hud"
            && GUI3DPopupManager.Instance.CurrentPopup == null
            && !AccelerationManager.isShowSDK
            )
        {
            Pause();
            return true;
        }

        return false;
    }

    public void Pause()
    {
        Debug.Log("暂停  GameLogic ***************************************************" + GameModeManager.GetMode());
        // A dead avatar returns at once, without pausing or opening a menu.
        if (!CharHelper.GetAvatarAlive())
        {
            return;
        }

        MonoBehaviorSingleton<PauseManager>.Instance.SetPause(true);
        // Mob, the three versus modes and every other mode each open their own in-game menu.
        switch (GameModeManager.GetMode())
        {
            case GameMode.Mob:
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMobInGameMenu", false);
                break;
            case GameMode.VersusSinglePlayer:
            case GameMode.VersusMultiplayerSendMatch:
            case GameMode.VersusMultiplayerReplyMatch:
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusInGameMenu", false);
                break;
            default:
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoInGameMenu", false);
                break;
        }
    }

    public void RegisterDeathScore(int score)
    {
        deathScores.Add(score);
        // Keeps a rolling window of ten: the eleventh score pushes out the oldest, so the count
        // returns to 10.
        if (deathScores.Count > 10)
        {
            deathScores.RemoveAt(0);
        }
    }

    public List<int> GetDeathScores()
    {
        // Returns the stored list itself, so callers see later additions, and any change a caller
        // makes alters the stored list.
        return deathScores;
    }
};
