/*
 * Runs one versus race for a level. It loads the versus or match data and the level targets,
 * counts down to the start, and checks the avatar every frame for an end condition. When the race
 * ends it grades the run into stars and pays out coin, item and progress rewards. Update moves
 * through four phases in order: countdown, racing, a short finish delay that runs the
 * mode-specific win handling, and a final wait that ends the game on timeout or skip. The
 * end-of-race methods share the ved field, which is filled with targets and actual values before
 * it is handed to GameOverManager. Skill upgrades applied when the race starts are recorded in
 * appliedUpgrades, so RecoverSkillState can take back exactly what was added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Instance accessor and the Initialize hook come from MonoBehaviorSingleton. Several methods
/// below reach this same object through VersusManager.Instance rather than this.
/// </summary>
public class VersusManager : MonoBehaviorSingleton<VersusManager>
{
	/// <summary>
	/// Null until Reset loads it. Reset assigns it only while it is null, so restarting the same
	/// session keeps the versus data and any match data already built for it.
	/// </summary>
	private VersusData currentVersus;
	private bool currentVersusWon;
	/// <summary>
	/// Set only by OnVersusSinglePlayerWon, when the cleared stage is higher than the one stored in
	/// the player's game data.
	/// </summary>
	private bool currentVersusWonFirstTime;
	private bool currentVersusFinished;
	/// <summary>
	/// Stays null when no friend was chosen; LoadMultiplayerDataWithPlayerData then sends the match
	/// with an empty ReceiverId.
	/// </summary>
	private SocialUserFriend currentVersusFriendSendTo;
	/// <summary>
	/// Seconds left in the countdown. While it is above zero, Update's first branch runs and the
	/// race has not begun.
	/// </summary>
	private float startDelay;
	/// <summary>
	/// Seconds since the finish was detected. Crossing VERSUS_FINISH_DELAY_TIME triggers the
	/// outcome handling once; passing AUTO_FINISH_TIME later ends the game.
	/// </summary>
	private float finishTime;
	/// <summary>
	/// Latch that stops EndGame from being called again on later frames of the final phase.
	/// </summary>
	private bool finishTimeExpired;
	/// <summary>
	/// A dead avatar that will not respawn must have been dead longer than this many seconds before
	/// CheckVersusFinished reports the race as over.
	/// </summary>
	public const float PLAYER_DEAD_END_TIME = 0.5f;
	public const float VERSUS_FINISH_DELAY_TIME = 0.5f;
	/// <summary>
	/// On a track that requires a vehicle, an avatar that has lived longer than this without one is
	/// killed by CheckVersusFinished.
	/// </summary>
	public const float PLAYER_EQUIP_VEHICLE_TIME = 1f;
	/// <summary>
	/// Measured from the finish, including the 0.5 s finish delay, so the game ends about 0.3 s
	/// after the outcome handling runs unless skip is pressed.
	/// </summary>
	private const float AUTO_FINISH_TIME = 0.8f;
	/// <summary>
	/// Compared with how long the avatar has been in its current state-machine action; a skip press
	/// counts only after that.
	/// </summary>
	private const float MIN_SKIP_TIME = 0.5f;
	public const float START_RACE_TIME = 4f;
	public const float START_RACE_CAMERA_PANNING_TIME = 3f;
	/// <summary>
	/// One slot per racer. InitEndRacePositions sizes it and UpdateEndRacePositions fills and sorts
	/// it for GetEndRacePosition.
	/// </summary>
	private VersusEndRacePosition[] endRacePositions;
	/// <summary>
	/// Lets the frame that first sees the countdown pass without subtracting time. Reset sets it
	/// back to true.
	/// </summary>
	private bool firstUpdate = true;
	/// <summary>
	/// Multiplier last computed by CoinAdditionCalculate. It restarts at 1 on each call, and 1
	/// means no bonus.
	/// </summary>
	public float coinsAddition = 1f;
	public float scoreAddition = 1f;
	/// <summary>
	/// Level targets loaded in Initialize, and only when a versus mode is active. The star, reward
	/// and end-condition code all read it.
	/// </summary>
	private LevelDataInfo currentLevelDataInfo;
	/// <summary>
	/// Best star count read from PlayerPrefs when the manager initializes.
	/// </summary>
	private int currentLevelGetedStarNo;
	/// <summary>
	/// Stars earned by the current run. GetStar overwrites it on every call.
	/// </summary>
	private int currentLevelStarNo;
	/// <summary>
	/// Avatar cached in Initialize. The reward math and skill setup read its counters, while Update
	/// looks the avatar up again each frame.
	/// </summary>
	private PlayerAvatar _player;
	private int levelId;
	public LevelDataInfo CurrentLevelDataInfo
	{
		get
		{
			return currentLevelDataInfo;
		}
	}
	/// <summary>
	/// Restarts as true on every Reset. Update clears it on death or a time-limit end and sets it
	/// on a length end, and VersusEndStatement receives it.
	/// </summary>
	private bool isVictory = true;
	public bool IsVictory
	{
		get
		{
			return isVictory;
		}
		set
		{
			isVictory = value;
		}
	}
	/// <summary>
	/// Update does nothing while this is false.
	/// </summary>
	public bool IsVersusActive
	{
		get
		{
			return currentVersus != null;
		}
	}
	public VersusData CurrentVersus
	{
		get
		{
			return currentVersus;
		}
	}
	public bool CurrentVersusWon
	{
		get
		{
			return currentVersusWon;
		}
	}
	public bool CurrentVersusWonFirstTime
	{
		get
		{
			return currentVersusWonFirstTime;
		}
	}
	public bool CurrentVersusFinished
	{
		get
		{
			return currentVersusFinished;
		}
		// Setting the flag also zeroes the finish timer and clears the latch. Assigning true
		// therefore makes Update run the finish delay and the auto-finish wait again from zero.
		set
		{
			currentVersusFinished = value;
			finishTime = 0f;
			finishTimeExpired = false;
		}
	}
	public SocialUserFriend CurrentVersusFriendSendTo
	{
		get
		{
			return currentVersusFriendSendTo;
		}
	}
	public float StartDelayTime
	{
		get
		{
			return startDelay;
		}
	}
	public float StartDelayTimeNormalized
	{
		get
		{
			// For example, 2 s left gives 0.5, and the tutorial delay of 0.1 gives 0.025. It can
			// dip just below 0 on the frame the race starts, because startDelay is decremented
			// past zero.
			return startDelay / START_RACE_TIME;
		}
	}
	public VersusSinglePlayerData CurrentVersusSinglePlayer
	{
		get
		{
			// An explicit cast: it throws InvalidCastException if currentVersus holds a different
			// VersusData subtype, and a null value passes through as null.
			return (VersusSinglePlayerData)this.currentVersus;
		}
	}
	public VersusMultiplayerData CurrentVersusMultiplayer
	{
		get
		{
			return (VersusMultiplayerData)this.currentVersus;
		}
	}
	protected override void Initialize()
	{
		// Reset runs first, so the versus data, the countdown and the end positions are ready
		// before the level targets load.
		this.Reset();
		if (GameModeManager.IsAnyVersusMode())
		{
			this.levelId = LevelStartPreferences.CurrentLevelSelect;
			this.currentLevelDataInfo = LevelsDataManager.Instance.GetLevelDataById(this.levelId);
			// The key is "Level" + id + "GetedStar", the same key SetMaxScoreAndStar reads and
			// writes.
			this.currentLevelGetedStarNo = PlayerPrefs.GetInt("Level" + this.levelId + "GetedStar", 0);
			Debug.Log(this.levelId + " Best Star" + this.currentLevelGetedStarNo);
			this.currentLevelStarNo = 0;
		}
		this._player = CharHelper.GetAvatar();
	}
	public void OnAvatarReset(Avatar avatar)
	{
		// Puts a freshly reset avatar back into the waiting state, so it stays still until
		// StartRace.
		avatar.avatarStateMachine.SwitchTo(ActionCode.WAITING_VERSUS_START);
	}
	/// <summary>
	/// Resets, then counts one more attempt on the match for the sender or the receiver, depending
	/// on the mode.
	/// </summary>
	public void SessionStarted()
	{
		this.Reset();
		switch (GameModeManager.GetMode())
		{
		case GameMode.VersusMultiplayerSendMatch:
			this.CurrentVersusMultiplayer.matchData.SenderRetries++;
			return;
		case GameMode.VersusMultiplayerReplyMatch:
			this.CurrentVersusMultiplayer.matchData.ReceiverRetries++;
			// Also writes the receiver retry count into the cached list of received matches, keyed
			// by match id.
			VersusMatchListDataCache.UpdateReceivedMatchReceiverRetries(this.CurrentVersusMultiplayer.matchData.MatchId, this.CurrentVersusMultiplayer.matchData.ReceiverRetries);
			return;
		default:
			return;
		}
	}
	public void Reset()
	{
		// The switch loads the race data for the current mode only when none is held yet.
		this.isVictory = true;
		switch (GameModeManager.GetMode())
		{
		case GameMode.VersusSinglePlayer:
			if (this.currentVersus == null)
			{
				this.currentVersus = LevelStartPreferences.VersusData;
			}
			break;
		case GameMode.VersusMultiplayerSendMatch:
			if (this.currentVersus == null)
			{
				this.currentVersus = LevelStartPreferences.VersusData;
				this.currentVersusFriendSendTo = LevelStartPreferences.MultiplayerSendMatchFriend;
				// Must run after the assignment above, because it reads the id through
				// CurrentVersusMultiplayer, which casts currentVersus.
				this.LoadMultiplayerDataWithPlayerData();
			}
			break;
		case GameMode.VersusMultiplayerReplyMatch:
			// When no match data was passed in, currentVersus stays null and the race is not
			// active.
			if (this.currentVersus == null && LevelStartPreferences.MatchData != null)
			{
				this.LoadVersusFromMatch(LevelStartPreferences.MatchData);
			}
			break;
		}
		// Rebuilt on every reset, so positions from a previous attempt are discarded.
		this.InitEndRacePositions();
		// Level 1 of an unfinished tutorial starts almost at once; every other case waits the full
		// START_RACE_TIME.
		if (!TutorialTrackGenerator.Instance.TutorialFinished && LevelStartPreferences.CurrentLevelSelect == 1)
		{
			this.startDelay = 0.1f;
		}
		else
		{
			this.startDelay = START_RACE_TIME;
		}
		this.currentVersusWon = false;
		this.currentVersusFinished = false;
		this.currentVersusWonFirstTime = false;
		this.finishTimeExpired = false;
		// With firstUpdate true again, the next Update with time left on the countdown only clears
		// the flag, so the countdown starts on the frame after that.
		this.firstUpdate = true;
		if (this.IsVersusActive)
		{
			// The semaphore GUI is shown only when race data was loaded.
			MonoBehaviorSingletonGUI3D<VersusSemaphoreGUI>.Instance.Show();
		}
	}
	private void LoadVersusFromMatch(VersusMatchData matchData)
	{
		// Looks the versus definition up by the id stored in the match, then attaches the received
		// match so the sender's times and retries are available.
		this.currentVersus = MonoBehaviorSingleton<VersusListManager>.Instance.GetMultiplayerById(matchData.VersusId);
		this.CurrentVersusMultiplayer.matchData = matchData;
	}
	private void LoadMultiplayerDataWithPlayerData()
	{
		// Builds a new outgoing match: versus id, random seed, the sender's equipment as a ghost
		// description, and the sender and receiver ids.
		VersusMatchData matchData = new VersusMatchData();
		matchData.VersusId = this.CurrentVersusMultiplayer.id;
		// The int overload of Random.Range excludes its upper bound, so the seed is between 0 and
		// 65534.
		matchData.Seed = UnityEngine.Random.Range(0, 65535);
		GhostAvatarDescription ghostAvatarDescription = new GhostAvatarDescription();
		// Each slot stores the equipped item's Id, or 0 when nothing is equipped in that slot.
		ghostAvatarDescription.characterId = ((MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentCharacter() != null) ? MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentCharacter().Id : 0);
		ghostAvatarDescription.hat = ((MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentHat() != null) ? MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentHat().Id : 0);
		ghostAvatarDescription.scarf = ((MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentScarf() != null) ? MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentScarf().Id : 0);
		ghostAvatarDescription.snowboard = ((MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowboard() != null) ? MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowboard().Id : 0);
		ghostAvatarDescription.snowmobile = ((MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowmobile() != null) ? MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowmobile().Id : 0);
		ghostAvatarDescription.jetpack = ((MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentJetpack() != null) ? MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentJetpack().Id : 0);
		ghostAvatarDescription.bird = ((MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentAirMount() != null) ? MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentAirMount().Id : 0);
		matchData.SetSenderDescription(ghostAvatarDescription);
		matchData.SenderId = GamePlayer.FacebookPlayerId;
		if (MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusFriendSendTo != null)
		{
			matchData.ReceiverId = MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusFriendSendTo.Id;
		}
		else
		{
			matchData.ReceiverId = string.Empty;
		}
		this.CurrentVersusMultiplayer.matchData = matchData;
	}
    private VersusEndData ved;
    /// <summary>
    /// Builds a result snapshot while the race is still running: targets, current star count and
    /// current special-condition values. It grants nothing. The new object stays in ved after the
    /// return.
    /// </summary>
    public VersusEndData PauseData()
    {
		this.ved = null;
        ved = new VersusEndData();
        ved.OneStarId = currentLevelDataInfo.OneStarId;
        ved.OneStarTargetData = currentLevelDataInfo.OneStarData;
        ved.TwoStarId = currentLevelDataInfo.TwoStarsId;
        ved.TwoStarTargetData = currentLevelDataInfo.TwoStarsData;
        ved.ThreeStarId = currentLevelDataInfo.ThreeStarsId;
        ved.ThreeStarTargetData = currentLevelDataInfo.ThreeStarsData;
        // GetStar writes into ved, so it can run only after ved is created. It also updates
        // currentLevelStarNo.
        currentLevelStarNo = GetStar();
        ved.SrarNo = currentLevelStarNo;
        ved.SpecialCondition1Id = currentLevelDataInfo.SpecialCondition1Id;
        ved.SpecialCondition1TargetData = currentLevelDataInfo.SpecialCondition1Data;
        ved.SpecialCondition2Id = currentLevelDataInfo.SpecialCondition2Id;
        ved.SpecialCondition2TargetData = currentLevelDataInfo.SpecialCondition2Data;

        // Only the side effects are wanted here: each call writes the player's actual value for
        // that condition into ved.
        CanGetSpecialCondition1RewardCoins();
        CanGetSpecialCondition2RewardCoins();
        return ved;
    }
    /// <summary>
    /// Grades a finished race and, on a counted victory, pays out the star, special-condition and
    /// item rewards. It saves progress, then passes the result to GameOverManager.
    /// </summary>
    public void VersusEndStatement(bool isVictory)
    {
        ved = new VersusEndData();
        ved.OneStarId = currentLevelDataInfo.OneStarId;
        ved.OneStarTargetData = currentLevelDataInfo.OneStarData;
        ved.TwoStarId = currentLevelDataInfo.TwoStarsId;
        ved.TwoStarTargetData = currentLevelDataInfo.TwoStarsData;
        ved.ThreeStarId = currentLevelDataInfo.ThreeStarsId;
        ved.ThreeStarTargetData = currentLevelDataInfo.ThreeStarsData;

        // The multipliers run before grading, so star and special-condition checks on score or
        // coins see the boosted totals. Each call multiplies the player's counters in place, so
        // this must run once per finish.
        ScoreAdditonCalculate();
        CoinAdditionCalculate();

        if (isVictory)
        {
            // A victory with zero stars is turned into a defeat.
            currentLevelStarNo = GetStar();
            if (currentLevelStarNo < 1)
            {
                // The first assignment changes the parameter, which controls the rewards below.
                // The property write also clears the field, so the IsVictory property reports the
                // defeat.
                isVictory = false;
                IsVictory = false;
                Debug.Log("_________________+");
            }
        }
        else
        {
            // A defeat still runs GetStar, so ved holds the actual values, and currentLevelStarNo,
            // which is reported below, holds the star count the run reached.
            GetStar();
        }

        ved.SrarNo = currentLevelStarNo;
        ved.IsVictory = isVictory;

        // Rewards and saved progress are given only for a victory and only when
        // Experience.IsExperience is false.
        if (isVictory&&!Experience.IsExperience)
        {
            OfferStarRewardCoins(currentLevelStarNo);
            OfferSpecialRewardCoins();
            OfferPropReward();
            
            SetMaxScoreAndStar();

        }

        // Hands ved to GameOverManager before the field is cleared. GameOverManager keeps the
        // reference, so the cleared field does not affect it.
        ShowAccounts();

        // After this, GetStar and the special-condition checks need a new ved from PauseData or
        // the next VersusEndStatement.
        ved = null;
    }

    /// <summary>
    /// Adds the coin bonuses of the character, hat, snowmobile and air mount and the level-up coin
    /// bonus to 1, then scales the collected coins. For example, bonuses 0.1, 0.05 and 0.2 give
    /// 1.35, and 40 coins become 54.
    /// </summary>
    public float CoinAdditionCalculate()
    {
        coinsAddition = 1f;
        ItemInfo characterInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentCharacter();
        ItemInfo hatInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentHat();
        ItemInfo snowmobileInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowmobile();
        ItemInfo birdInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentAirMount();
        // When the mode does not allow coin bonuses, the multiplier stays 1 and the rounding below
        // leaves the count unchanged.
        if (GameModeManager.AllowCoinAddition())
        {
            print(coinsAddition);
            coinsAddition += characterInfo.AddCoin_percent;
            if (hatInfo != null)
            {
                coinsAddition += hatInfo.AddCoin_percent;
            }
            if (snowmobileInfo != null)
            {
                coinsAddition += snowmobileInfo.AddCoin_percent;
            }
            if (birdInfo != null)
            {
                coinsAddition += birdInfo.AddCoin_percent;
            }
            coinsAddition += MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevelInfo.coin_bonus;
        }
        // Overwrites the player's coin count with the rounded product; the unscaled value is not
        // kept.
        _player.flags.collectedCoins = Mathf.RoundToInt(_player.flags.collectedCoins * coinsAddition);
        return coinsAddition;
    }

    /// <summary>
    /// Score version of CoinAdditionCalculate. It adds the bonuses of the character, snowboard,
    /// scarf and jetpack and the level-up score bonus to 1, then scales the score in place.
    /// </summary>
    public float ScoreAdditonCalculate()
    {
        scoreAddition = 1f;
        ItemInfo characterInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentCharacter();
        ItemInfo boardInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowboard();
        ItemInfo scarfInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentScarf();
        ItemInfo jetpackInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentJetpack();
        if (GameModeManager.AllowScoreAddition())
        {
            print(scoreAddition);
            scoreAddition += characterInfo.AddScore_percent;
            if (boardInfo != null)
            {
                scoreAddition += boardInfo.AddScore_percent;
            }
            if (scarfInfo != null)
            {
                scoreAddition += scarfInfo.AddScore_percent;
            }
            if (jetpackInfo != null)
            {
                scoreAddition += jetpackInfo.AddScore_percent;
            }
            scoreAddition += MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevelInfo.score_bonus;
        }
        _player.score.Score = Mathf.RoundToInt(_player.score.Score * scoreAddition);
        return scoreAddition;
    }

    private void SetMaxScoreAndStar()
    {
        // Records this level as the passed level and its score as the max score on every victory,
        // whatever was stored before.
        LevelsDataManager.Instance.PassMaxLevel = levelId;
        LevelsDataManager.Instance.CurrentLevelMaxScore = _player.score.Score;

        // An equal star count is also written back. A lower one leaves the stored best unchanged.
        if (currentLevelStarNo >= PlayerPrefs.GetInt("Level" + levelId + "GetedStar", 0))
        {
            PlayerPrefs.SetInt("Level" + levelId + "GetedStar", currentLevelStarNo);
            Debug.Log("Current Level New Best Star" + PlayerPrefs.GetInt("Level" + levelId + "GetedStar", 0));
        }
        else
        {
            Debug.Log("Current Level  Old Best Star" + PlayerPrefs.GetInt("Level" + levelId + "GetedStar", 0));
        }
        Debug.Log("￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥解锁：" + CanBlockNext());
        // The next level unlocks only when its conditions hold and this level is the highest one
        // unlocked, so replaying an older level never unlocks anything.
        if (CanBlockNext() && LevelsDataManager.Instance.PassMaxLevel == LevelsDataManager.Instance.BlockMaxLevel)
        {
            // The increment is skipped once BlockMaxLevel is above 24.
            if (LevelsDataManager.Instance.BlockMaxLevel <=24)
            {
                LevelsDataManager.Instance.BlockMaxLevel++;
            }
            Debug.Log("````````````````````最大解锁关卡数：" + LevelsDataManager.Instance.BlockMaxLevel + "  最大关卡" + 24);
        }
    }

    /// <summary>
    /// Checks the unlock conditions of the level after BlockMaxLevel against the player's total
    /// stars and soft cash. Any pairing of condition ids other than the three handled here counts
    /// as met.
    /// </summary>
    private bool CanBlockNext()
    {
        // The id is clamped to 1..24. With BlockMaxLevel at 24, level 24 itself is checked.
        LevelDataInfo levelData = LevelsDataManager.Instance.GetLevelDataById(Mathf.Clamp(LevelsDataManager.Instance.BlockMaxLevel + 1, 1, 24));

        if (levelData.UnlockCondition1Id == DeblockNeed.StarsNeed && levelData.UnlockCondition2Id== DeblockNeed.None)
        {
            int starsTotal = LevelsDataManager.Instance.GetLevelsTotalStars();
            
            if (starsTotal>= levelData.UnlockCondition1Data)
            {
                Debug.Log("Block Success");
                return true;
            }
            else
            {
                Debug.Log("Stars UnEnough");
                return false;
            }
        }
        else if (levelData.UnlockCondition1Id == DeblockNeed.None && levelData.UnlockCondition2Id == DeblockNeed.CoinsNeed)
        {
            // Only compares the balance; nothing is spent here.
            int softcoinsTotal = PlayerAccount.GameData.PlayerSoftCash;
            if (softcoinsTotal >= levelData.UnlockCondition2Data)
            {
                Debug.Log("Block Success");
                return true;
            }
            else
            {
                Debug.Log("PlayerSoftCash UnEnough");
                return false;
            }
        }
        else if (levelData.UnlockCondition1Id == DeblockNeed.StarsNeed && levelData.UnlockCondition2Id == DeblockNeed.CoinsNeed)
        {
            int starsTotal = LevelsDataManager.Instance.GetLevelsTotalStars();
            int softcoinsTotal = PlayerAccount.GameData.PlayerSoftCash;
            if (starsTotal>=levelData.UnlockCondition1Data && softcoinsTotal >= levelData.UnlockCondition2Data)
            {
                Debug.Log("Block Success");
                return true;
            }
            else
            {
                if (starsTotal < levelData.UnlockCondition1Data)
                {
                    Debug.Log("Stars UnEnough");
                }
                if (softcoinsTotal < levelData.UnlockCondition2Data)
                {
                    Debug.Log("PlayerSoftCash UnEnough");
                }
                
                return false;
            }
        }

        // Reached when neither condition pattern applies, for example when both ids are None.
        return true;


    }

    /// <summary>
    /// Publishes the result for the game-over screen, so ved must be non-null when this runs.
    /// </summary>
    private void ShowAccounts()
    {
		GameOverManager.Data_Level = this.ved;
        Debug.Log(ved.SpecialCondition1Data + "................................" + GameOverManager.Data_Level.SpecialCondition1Data);
    }

    /// <summary>
    /// For each special condition that is met and has a PropReward id above 0, adds the reward
    /// amount to that shop item's count, saves it, and records the id and amount in ved.
    /// </summary>
    private void OfferPropReward()
    {
        if (CanGetSpecialCondition1RewardCoins())
        {
            int rewardId = currentLevelDataInfo.PropReward1Id;
            if (rewardId>0)
            {
                int rewardData = currentLevelDataInfo.PropReward1Data;
                ved.Special1ConditionPropRewardId = rewardId;
                ved.Special1ConditionPropRewardData = rewardData;

                // The count is raised first, and PurchaseItem then saves the item with its current
                // upgrades and the new count.
                Shop.Instance.GetItem(rewardId).Count += rewardData;
                GameDataBase<GameData>.Instance.PurchaseItem(rewardId, Shop.Instance.GetItem(rewardId).Upgrades, Shop.Instance.GetItem(rewardId).Count);

                Debug.Log("OfferPropReward1:" + currentLevelDataInfo.PropReward1Id + "  " + currentLevelDataInfo.PropReward1Data);
            }
        }
        if (CanGetSpecialCondition2RewardCoins())
        {
            int rewardId = currentLevelDataInfo.PropReward2Id;
            if (rewardId > 0)
            {
                int rewardData = currentLevelDataInfo.PropReward2Data;
                ved.Special2ConditionPropRewardId = rewardId;
                ved.Special2ConditionPropRewardData = rewardData;

                Shop.Instance.GetItem(rewardId).Count += rewardData;
                GameDataBase<GameData>.Instance.PurchaseItem(rewardId, Shop.Instance.GetItem(rewardId).Upgrades, Shop.Instance.GetItem(rewardId).Count);

                Debug.Log("OfferPropReward2:" + currentLevelDataInfo.PropReward2Id + "  " + currentLevelDataInfo.PropReward2Data);
            }
        }
    }

    private void OfferVipPropReward()
    {
        Debug.Log("OfferVipPropReward1:" + currentLevelDataInfo.VipPropReward1Id + "  " + currentLevelDataInfo.VipPropReward1Data);
        Debug.Log("OfferVipPropReward2:" + currentLevelDataInfo.VipPropReward2Id + "  " + currentLevelDataInfo.VipPropReward2Data);
    }

    /// <summary>
    /// Each met special condition adds its coin reward to the soft cash, and the coins are summed
    /// in ved. Meeting both pays both.
    /// </summary>
    private void OfferSpecialRewardCoins()
    {
        if (CanGetSpecialCondition1RewardCoins())
        {
            PlayerAccount.GameData.PlayerSoftCash += currentLevelDataInfo.SpecialCondition1RewardCoins;
            ved.SpecialConditionCoinsRewardData += currentLevelDataInfo.SpecialCondition1RewardCoins;
            Debug.Log("OfferSpecial1RewardCoins:" + currentLevelDataInfo.SpecialCondition1RewardCoins);
        }
        if (CanGetSpecialCondition2RewardCoins())
        {
            PlayerAccount.GameData.PlayerSoftCash += currentLevelDataInfo.SpecialCondition2RewardCoins;
            ved.SpecialConditionCoinsRewardData += currentLevelDataInfo.SpecialCondition2RewardCoins;
            Debug.Log("OfferSpecial2RewardCoins:" + currentLevelDataInfo.SpecialCondition2RewardCoins);
        }
    }

    /// <summary>
    /// Fills ved with the target and the player's actual value for the first special condition and
    /// reports whether it is met, so ved must already exist. Counts must reach the target. Time
    /// values are rounded to whole seconds first.
    /// </summary>
    private bool CanGetSpecialCondition1RewardCoins()
    {
        ved.SpecialCondition1Id = currentLevelDataInfo.SpecialCondition1Id;
        ved.SpecialCondition1TargetData = currentLevelDataInfo.SpecialCondition1Data;
        bool IsFinish = false;
        switch (currentLevelDataInfo.SpecialCondition1Id)
        {
            case DataIds.GetCoins:
                ved.SpecialCondition1Data = _player.flags.collectedCoins;
                if (_player.flags.collectedCoins >= currentLevelDataInfo.SpecialCondition1Data)
                {
                    IsFinish = true;
                }
                break;
            case DataIds.GetFood:
                ved.SpecialCondition1Data = _player.flags.collectedFood;
                if (_player.flags.collectedFood >= currentLevelDataInfo.SpecialCondition1Data)
                {
                    IsFinish = true;
                }
                break;
            case DataIds.GetScore:
                ved.SpecialCondition1Data = _player.score.Score;
                if (_player.score.Score >= currentLevelDataInfo.SpecialCondition1Data)
                {
                    IsFinish = true;
                }
                break;
            case DataIds.HitEskimos:
                ved.SpecialCondition1Data = (_player.flags.collectedEskimoSpear);
                if ((_player.flags.collectedEskimoSpear) >= currentLevelDataInfo.SpecialCondition1Data)
                {
                    IsFinish = true;
                }
                break;
            case DataIds.HitPenguins:
                ved.SpecialCondition1Data = _player.flags.collectedPenguins;
                if (_player.flags.collectedPenguins >= currentLevelDataInfo.SpecialCondition1Data)
                {
                    IsFinish = true;
                }
                break;
            // For air, snowball and snowmobile time, this slot requires strictly more than the
            // target; the second special condition accepts an equal value.
            case DataIds.OnAirTime:
                ved.SpecialCondition1Data = Mathf.RoundToInt(_player.flags.collectedAirTime);
                if (ved.SpecialCondition1Data > (currentLevelDataInfo.SpecialCondition1Data))
                {
                    IsFinish = true;
                }
                break;
            case DataIds.SnowballTime:
                ved.SpecialCondition1Data = Mathf.RoundToInt(_player.flags.collectedSnowBallTime);
                if (ved.SpecialCondition1Data > (currentLevelDataInfo.SpecialCondition1Data))
                {
                    IsFinish = true;
                }
                break;
            case DataIds.SnowMobileTime:
                ved.SpecialCondition1Data = Mathf.RoundToInt(_player.flags.collectedSnowMobileTime);
                if (ved.SpecialCondition1Data > (currentLevelDataInfo.SpecialCondition1Data))
                {
                    IsFinish = true;
                }
                break;
            case DataIds.SprintingTime:
                ved.SpecialCondition1Data = Mathf.RoundToInt(_player.flags.collectedSprintingTime);
                if (ved.SpecialCondition1Data >= (currentLevelDataInfo.SpecialCondition1Data))
                {
                    IsFinish = true;
                }
                break;
            // Lower is better for race time. For example, 58.4 s rounds to 58 and meets a target
            // of 60.
            case DataIds.TotalRaceTime:
                ved.SpecialCondition1Data = Mathf.RoundToInt(GameLogic.RaceTime);
                if (ved.SpecialCondition1Data <= (currentLevelDataInfo.SpecialCondition1Data))
                {
                    IsFinish = true;
                }
                break;
            // None and unknown ids leave the condition unmet, so no reward is paid for it.
            case DataIds.None:
                break;
            default:
                break;
        }
        return IsFinish;
    }

    /// <summary>
    /// Same check for the second special condition, writing into the second set of ved fields. Here
    /// every time-based target is met at equal value as well.
    /// </summary>
    private bool CanGetSpecialCondition2RewardCoins()
    {
        ved.SpecialCondition2Id = currentLevelDataInfo.SpecialCondition2Id;
        ved.SpecialCondition2TargetData = currentLevelDataInfo.SpecialCondition2Data;

        bool IsFinish = false;
        switch (currentLevelDataInfo.SpecialCondition2Id)
        {
            case DataIds.GetCoins:
                ved.SpecialCondition2Data = _player.flags.collectedCoins;
                if (_player.flags.collectedCoins >= currentLevelDataInfo.SpecialCondition2Data)
                {
                    IsFinish = true;
                }                
                break;
            case DataIds.GetFood:
                ved.SpecialCondition2Data = _player.flags.collectedFood;
                if (_player.flags.collectedFood >= currentLevelDataInfo.SpecialCondition2Data)
                {
                    IsFinish = true;
                }          
                break;
            case DataIds.GetScore:
                ved.SpecialCondition2Data = _player.score.Score;
                if (_player.score.Score >= currentLevelDataInfo.SpecialCondition2Data)
                {
                    IsFinish = true;
                }
                break;
            case DataIds.HitEskimos:
                ved.SpecialCondition2Data = (_player.flags.collectedEskimoSpear);
                if ((_player.flags.collectedEskimoSpear) >= currentLevelDataInfo.SpecialCondition2Data)
                {
                    IsFinish = true;
                }
                break;
            case DataIds.HitPenguins:
                ved.SpecialCondition2Data = _player.flags.collectedPenguins;
                if (_player.flags.collectedPenguins >= currentLevelDataInfo.SpecialCondition2Data)
                {
                    IsFinish = true;
                }              
                break;
            case DataIds.OnAirTime:
                ved.SpecialCondition2Data = Mathf.RoundToInt(_player.flags.collectedAirTime);
                if (ved.SpecialCondition2Data >= (currentLevelDataInfo.SpecialCondition2Data))
                {
                    IsFinish = true;
                }
                break;
            case DataIds.SnowballTime:
                ved.SpecialCondition2Data = Mathf.RoundToInt(_player.flags.collectedSnowBallTime);
                if (ved.SpecialCondition2Data >= (currentLevelDataInfo.SpecialCondition2Data))
                {
                    IsFinish = true;
                }               
                break;
            case DataIds.SnowMobileTime:
                ved.SpecialCondition2Data = Mathf.RoundToInt(_player.flags.collectedSnowMobileTime);
                if (ved.SpecialCondition2Data >= (currentLevelDataInfo.SpecialCondition2Data))
                {
                    IsFinish = true;
                }               
                break;
            case DataIds.SprintingTime:
                ved.SpecialCondition2Data = Mathf.RoundToInt(_player.flags.collectedSprintingTime);
                if (ved.SpecialCondition2Data >= (currentLevelDataInfo.SpecialCondition2Data))
                {
                    IsFinish = true;
                }                
                break;
            case DataIds.TotalRaceTime:
                ved.SpecialCondition2Data = Mathf.RoundToInt(GameLogic.RaceTime);
                if (ved.SpecialCondition2Data <= (currentLevelDataInfo.SpecialCondition2Data))
                {
                    IsFinish = true;
                }
                break;
            case DataIds.None:
                break;
            default:
                break;
        }
        return IsFinish;
    }

    /// <summary>
    /// Pays the coin reward of the single tier equal to the star count, not a sum of tiers. For
    /// example, 2 stars pay TwoStarRewardCoins only, and 0 stars pay nothing.
    /// </summary>
    private void OfferStarRewardCoins(int no)
    {
        switch (no)
        {
            case 1:
				PlayerAccount.GameData.PlayerSoftCash += currentLevelDataInfo.OneStarRewardCoins;
                ved.StarsCoinsRewardData += currentLevelDataInfo.OneStarRewardCoins;
                Debug.Log("Offer1StarRewardCoins:" + currentLevelDataInfo.OneStarRewardCoins);
                break;
            case 2:
				PlayerAccount.GameData.PlayerSoftCash += currentLevelDataInfo.TwoStarRewardCoins;
                ved.StarsCoinsRewardData += currentLevelDataInfo.TwoStarRewardCoins;
                Debug.Log("Offer2StarRewardCoins:" + currentLevelDataInfo.TwoStarRewardCoins);
                break;
            case 3:
				// Logs the balance through both accessors before and after the payout.
				print(PlayerAccount.GameData.PlayerSoftCash + "????????" + GameDataBase<GameData>.Instance.PlayerSoftCash);
				PlayerAccount.GameData.PlayerSoftCash += currentLevelDataInfo.ThreeStarRewardCoins;
                ved.StarsCoinsRewardData += currentLevelDataInfo.ThreeStarRewardCoins;
                Debug.Log("Offer3StarRewardCoins:" + currentLevelDataInfo.ThreeStarRewardCoins);
				print(PlayerAccount.GameData.PlayerSoftCash + "????????" + GameDataBase<GameData>.Instance.PlayerSoftCash);
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// Counts how many of the three star conditions the run meets. Each is checked on its own, so
    /// meeting only the three-star target gives 1. For example, 62 coins against a target of 50, a
    /// score of 900 against 1000, and a race time of 58.4 s against 60 give 2.
    /// </summary>
    private int GetStar()
    {
        // Starts from 0 on every call, so calling it again recounts instead of adding up.
        currentLevelStarNo = 0;
        // Each case writes the player's actual value into ved for display, so ved must be
        // non-null.
        switch (currentLevelDataInfo.OneStarId)
        {
            case DataIds.GetCoins:
                ved.OneStarData = _player.flags.collectedCoins;
                if (_player.flags.collectedCoins >= currentLevelDataInfo.OneStarData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.GetFood:
                ved.OneStarData = _player.flags.collectedFood;
                if (_player.flags.collectedFood >= currentLevelDataInfo.OneStarData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.GetScore:
                ved.OneStarData = _player.score.Score;
                if (_player.score.Score >= currentLevelDataInfo.OneStarData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.HitEskimos:
                ved.OneStarData = (_player.flags.collectedEskimoSpear);
                if ((_player.flags.collectedEskimoSpear) >= currentLevelDataInfo.OneStarData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.HitPenguins:
                ved.OneStarData = _player.flags.collectedPenguins;
                if (_player.flags.collectedPenguins >= currentLevelDataInfo.OneStarData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.OnAirTime:
                ved.OneStarData = Mathf.RoundToInt(_player.flags.collectedAirTime);
                if (ved.OneStarData >= (currentLevelDataInfo.OneStarData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SnowballTime:
                ved.OneStarData = Mathf.RoundToInt(_player.flags.collectedSnowBallTime);
                if (ved.OneStarData >= (currentLevelDataInfo.OneStarData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SnowMobileTime:
                ved.OneStarData = Mathf.RoundToInt(_player.flags.collectedSnowMobileTime);
                if (ved.OneStarData >= (currentLevelDataInfo.OneStarData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SprintingTime:
                ved.OneStarData = Mathf.RoundToInt(_player.flags.collectedSprintingTime);
                if (ved.OneStarData >= (currentLevelDataInfo.OneStarData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.TotalRaceTime:
                ved.OneStarData = Mathf.RoundToInt(GameLogic.RaceTime);
                if (ved.OneStarData <= (currentLevelDataInfo.OneStarData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.None:              
                break;
            default:
                break;
        }

        // The second condition is compared against TwoStarsData.
        switch (currentLevelDataInfo.TwoStarsId)
        {
            case DataIds.GetCoins:
                ved.TwoStarData = _player.flags.collectedCoins;
                if (_player.flags.collectedCoins >= currentLevelDataInfo.TwoStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.GetFood:
                ved.TwoStarData = _player.flags.collectedFood;
                if (_player.flags.collectedFood >= currentLevelDataInfo.TwoStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.GetScore:
                ved.TwoStarData = _player.score.Score;
                if (_player.score.Score >= currentLevelDataInfo.TwoStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.HitEskimos:
                ved.TwoStarData = (_player.flags.collectedEskimoSpear);
                if ((_player.flags.collectedEskimoSpear) >= currentLevelDataInfo.TwoStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.HitPenguins:
                ved.TwoStarData = _player.flags.collectedPenguins;
                if (_player.flags.collectedPenguins >= currentLevelDataInfo.TwoStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.OnAirTime:
                ved.TwoStarData = Mathf.RoundToInt(_player.flags.collectedAirTime);
                if (ved.TwoStarData >= (currentLevelDataInfo.TwoStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SnowballTime:
                ved.TwoStarData = Mathf.RoundToInt(_player.flags.collectedSnowBallTime);
                if (ved.TwoStarData >= (currentLevelDataInfo.TwoStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SnowMobileTime:
                ved.TwoStarData = Mathf.RoundToInt(_player.flags.collectedSnowMobileTime);
                if (ved.TwoStarData >= (currentLevelDataInfo.TwoStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SprintingTime:
                ved.TwoStarData = Mathf.RoundToInt(_player.flags.collectedSprintingTime);
                if (ved.TwoStarData >= (currentLevelDataInfo.TwoStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.TotalRaceTime:
                ved.TwoStarData = Mathf.RoundToInt(GameLogic.RaceTime);
                if (ved.TwoStarData <= (currentLevelDataInfo.TwoStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.None:
                break;
            default:
                break;
        }

        // The third condition is compared against ThreeStarsData.
        switch (currentLevelDataInfo.ThreeStarsId)
        {
            case DataIds.GetCoins:
                ved.ThreeStarData = _player.flags.collectedCoins;
                if (_player.flags.collectedCoins >= currentLevelDataInfo.ThreeStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.GetFood:
                ved.ThreeStarData = _player.flags.collectedFood;
                if (_player.flags.collectedFood >= currentLevelDataInfo.ThreeStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.GetScore:
                ved.ThreeStarData = _player.score.Score;
                if (_player.score.Score >= currentLevelDataInfo.ThreeStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.HitEskimos:
                ved.ThreeStarData = (_player.flags.collectedEskimoSpear);
                if ((_player.flags.collectedEskimoSpear) >= currentLevelDataInfo.ThreeStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.HitPenguins:
                ved.ThreeStarData = _player.flags.collectedPenguins;
                if (_player.flags.collectedPenguins >= currentLevelDataInfo.ThreeStarsData)
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.OnAirTime:
                ved.ThreeStarData = Mathf.RoundToInt(_player.flags.collectedAirTime);
                if (ved.ThreeStarData >= (currentLevelDataInfo.ThreeStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SnowballTime:
                ved.ThreeStarData = Mathf.RoundToInt(_player.flags.collectedSnowBallTime);
                if (ved.ThreeStarData >= (currentLevelDataInfo.ThreeStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SnowMobileTime:
                ved.ThreeStarData = Mathf.RoundToInt(_player.flags.collectedSnowMobileTime);
                if (ved.ThreeStarData >= (currentLevelDataInfo.ThreeStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.SprintingTime:
                ved.ThreeStarData = Mathf.RoundToInt(_player.flags.collectedSprintingTime);
                if (ved.ThreeStarData >= (currentLevelDataInfo.ThreeStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.TotalRaceTime:
                ved.ThreeStarData = Mathf.RoundToInt(GameLogic.RaceTime);
                if (ved.ThreeStarData <= (currentLevelDataInfo.ThreeStarsData))
                {
                    currentLevelStarNo++;
                }
                break;
            case DataIds.None:
                break;
            default:
                break;
        }
        return currentLevelStarNo;
    }

    /// <summary>
    /// Popup callback: OK opens the "ExitGame" popup, whose own OK handler goes to the main menu.
    /// </summary>
    private void VersusEndNext(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.OK)
        {
            GUI3DPopupManager.Instance.ShowPopup("ExitGame", OnRestartGamePopupClosed);
        }
    }

    private void OnRestartGamePopupClosed(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.OK)
        {
            // The transition name has to match a transition known to GUI3DManager.
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadMainMenu", false);
        }
    }
	/// <summary>
	/// Runs the race phase machine once per frame. While startDelay is positive it counts down.
	/// Until the race is finished it checks end conditions. Then it waits out the finish delay and
	/// runs the outcome handling. Last, it waits until the game ends.
	/// </summary>
	public void Update()
	{
		if (!this.IsVersusActive)
		{
			return;
		}
		// The avatar is fetched again each frame; the frame is skipped while it is missing.
		PlayerAvatar avatar = CharHelper.GetAvatar();
		if (!avatar)
		{
			return;
		}
		if (this.startDelay > 0f)
		{
			// The countdown starts on the next frame, so the frame that first sees it does not
			// subtract its deltaTime.
			if (this.firstUpdate)
			{
				this.firstUpdate = false;
			}
			else
			{
				this.startDelay -= Time.deltaTime;
				if (this.startDelay <= 0f)
				{
					// The countdown crosses zero on one frame only, so StartRace runs once per
					// reset.
					this.StartRace();
				}
			}
		}
		else if (!this.currentVersusFinished)
		{
			// Kept false throughout the racing phase, so the final phase starts with the latch
			// open.
			this.finishTimeExpired = false;
			// In tutorial level 1 the length and time end conditions are skipped, and only
			// CheckVersusFinished can end the race.
			if (TutorialTrackGenerator.Instance.TutorialFinished || LevelStartPreferences.CurrentLevelSelect != 1)
			{
				// A dead avatar marks the run as a defeat, but the race ends only when
				// CheckVersusFinished later agrees.
				if (!avatar.Alive)
				{
					this.isVictory = false;
				}
				else
				{
					// Length goal: passing the target distance ends the race as a victory. For
					// example, with a target of 3000, a distance of 3000.4 triggers it.
					if (currentLevelDataInfo.EndConditionId == EndConditionIdS.Length && avatar.physics.lastChunkBelowHitInfo.pathDistanceAbsolute > (float)currentLevelDataInfo.EndConditionData)
					{
						print("LengthEnd");
						avatar.flags.VersusEndHit();
						this.isVictory = true;
					}
					else if (avatar.physics.lastChunkBelowHitInfo.pathDistanceAbsolute - 215f <= VersusTrackGenerator.Instance.EndFlagPosition - VersusTrackGenerator.Instance.StartFlagPosition 
                        && currentLevelDataInfo.EndConditionId == EndConditionIdS.Time && GameLogic.RaceTime > (float)currentLevelDataInfo.EndConditionData)
					{
						avatar.flags.VersusEndHit();
						this.isVictory = false;
						print("TimesEnd");
					} 
				}
			}
			if (this.CheckVersusFinished(avatar) && !this.currentVersusFinished)
			{
				// Grading and rewards run before the end positions are computed and before the
				// mode decides whether the race was won.
				VersusEndStatement(this.isVictory);

				this.UpdateEndRacePositions();
				this.currentVersusFinished = true;
				GameMode mode = GameModeManager.GetMode();
				switch (mode)
				{
				case GameMode.VersusSinglePlayer:
				case GameMode.VersusMultiplayerSendMatch:
					// In these modes any finish counts as won, including a finish reached through
					// death.
					this.currentVersusWon = true;
					break;
				case GameMode.VersusMultiplayerReplyMatch:
				{
					// The replier wins only when alive and when the recorded end time is positive
					// and below the sender's. For example, 41200 ms against 43000 ms wins, and 0
					// means the end was never reached.
					bool won = false;
					if (avatar.Alive)
					{
						PlayerAvatarFlags avatarFlags = CharHelper.GetAvatarFlags();
						if (avatarFlags.versusEndHitRaceTimeMs > 0 && avatarFlags.versusEndHitRaceTimeMs < VersusManager.Instance.CurrentVersusMultiplayer.matchData.SenderEndTimeMs)
						{
							won = true;
						}
					}
					this.currentVersusWon = won;
					break;
				}
				}
				// A dead avatar keeps its death state instead of switching to the finished action.
				if (avatar.Alive)
				{
					avatar.avatarStateMachine.SwitchTo(ActionCode.VERSUS_FINISHED);
				}
				// Starts the finish delay that the next branch counts up.
				this.finishTime = 0f;
			}
		}
		else if (this.finishTime < VERSUS_FINISH_DELAY_TIME)
		{
			// Time keeps adding after the threshold, so the last branch takes over on the
			// following frames.
			this.finishTime += Time.deltaTime;
			// The outcome handling and the VersusFinishedEvent run once, on the frame the delay is
			// crossed.
			if (this.finishTime >= VERSUS_FINISH_DELAY_TIME)
			{
				switch (GameModeManager.GetMode())
				{
				case GameMode.VersusSinglePlayer:
					if (this.currentVersusWon)
					{
						this.OnVersusSinglePlayerWon();
					}
					break;
				case GameMode.VersusMultiplayerSendMatch:
					if (this.currentVersusWon)
					{
						this.OnVersusMultiplayerSendMatchWon();
					}
					break;
				case GameMode.VersusMultiplayerReplyMatch:
					if (this.currentVersusWon)
					{
						this.OnVersusMultiplayerReplyMatchWon();
					}
					else
					{
						this.OnVersusMultiplayerReplyMatchLost();
					}
					// A reply match is sent to the server only once IsFinished reports it complete
					// and a VersusMatchDataManager exists.
					if (VersusManager.Instance.CurrentVersusMultiplayer.matchData.IsFinished() && VersusMatchDataManager.Instance != null)
					{
						VersusMatchDataManager.SendMatchReplyToServer(VersusManager.Instance.CurrentVersusMultiplayer.matchData, null);
					}
					break;
				}
				GameEventDispatcher.Dispatch(this, new VersusFinishedEvent());
			}
		}
		else
		{
			// Positions are refreshed on every frame of this phase.
			this.UpdateEndRacePositions();
			this.finishTime += Time.deltaTime;
			// Ends the game once, either when AUTO_FINISH_TIME has passed since the finish or when
			// skip is pressed after the avatar has been in its current action longer than
			// MIN_SKIP_TIME.
			if (!this.finishTimeExpired && (this.finishTime > AUTO_FINISH_TIME || (AvatarInput.IsSkipPressed() && avatar.avatarStateMachine.GetCurrentActionTime() > MIN_SKIP_TIME)))
			{
				this.finishTimeExpired = true;
				MonoBehaviorSingleton<GameLogic>.Instance.EndGame();
			}
		}
	}

    private bool RaceEndWin()
    {
        return true;
    }

	/// <summary>
	/// Stores the recorded ghost path and the sender's end time in the outgoing match, so the
	/// receiver races against them.
	/// </summary>
	private void OnVersusMultiplayerSendMatchWon()
	{
		VersusManager.Instance.CurrentVersusMultiplayer.matchData.SetSenderPath(MonoBehaviorSingleton<GhostRecorder>.Instance.RecordedPositions.ToArray());
		VersusManager.Instance.CurrentVersusMultiplayer.matchData.SenderEndTimeMs = CharHelper.GetAvatarFlags().versusEndHitRaceTimeMs;
	}
	/// <summary>
	/// Stores the winning time on the match and in the cached list of received matches.
	/// </summary>
	private void OnVersusMultiplayerReplyMatchWon()
	{
		VersusManager.Instance.CurrentVersusMultiplayer.matchData.ReceiverEndTimeMs = CharHelper.GetAvatarFlags().versusEndHitRaceTimeMs;
		VersusMatchListDataCache.UpdateReceivedMatchReceiverEndTime(VersusManager.Instance.CurrentVersusMultiplayer.matchData.MatchId, VersusManager.Instance.CurrentVersusMultiplayer.matchData.ReceiverEndTimeMs);
	}
	/// <summary>
	/// A losing reply still keeps the receiver's best finished time. For example, a stored 45000 ms
	/// is replaced by 44000 ms but kept against 46000 ms; 0 stored means any finished time is
	/// taken.
	/// </summary>
	private void OnVersusMultiplayerReplyMatchLost()
	{
		int versusEndHitRaceTimeMs = CharHelper.GetAvatarFlags().versusEndHitRaceTimeMs;
		if (versusEndHitRaceTimeMs > 0 && (VersusManager.Instance.CurrentVersusMultiplayer.matchData.ReceiverEndTimeMs == 0 || versusEndHitRaceTimeMs < VersusManager.Instance.CurrentVersusMultiplayer.matchData.ReceiverEndTimeMs))
		{
			VersusManager.Instance.CurrentVersusMultiplayer.matchData.ReceiverEndTimeMs = versusEndHitRaceTimeMs;
			VersusMatchListDataCache.UpdateReceivedMatchReceiverEndTime(VersusManager.Instance.CurrentVersusMultiplayer.matchData.MatchId, VersusManager.Instance.CurrentVersusMultiplayer.matchData.ReceiverEndTimeMs);
		}
	}
	/// <summary>
	/// Clearing a stage above the saved one advances the saved stage and grants reward1. Replaying
	/// a stage already cleared grants reward2.
	/// </summary>
	private void OnVersusSinglePlayerWon()
	{
		if (PlayerAccount.GameData.VersusSinglePlayerStage < this.CurrentVersusSinglePlayer.stageNumber)
		{
			this.currentVersusWonFirstTime = true;
			PlayerAccount.GameData.VersusSinglePlayerStage = this.CurrentVersusSinglePlayer.stageNumber;
			RewardsManager.AddRewardToInventory(this.CurrentVersus.reward1);
		}
		else
		{
			this.currentVersusWonFirstTime = false;
			RewardsManager.AddRewardToInventory(this.CurrentVersus.reward2);
		}
	}
	/// <summary>
	/// Returns true once the end has been hit, or once the avatar has been dead longer than
	/// PLAYER_DEAD_END_TIME without a pending respawn.
	/// </summary>
	private bool CheckVersusFinished(PlayerAvatar player)
	{
		if (player.flags.versusEndHit)
		{
			return true;
		}
		if (!player.Alive && !player.WillRespawn && player.flags.deadTime > PLAYER_DEAD_END_TIME)
		{
			Debug.Log("111111111111111111111111111111");
			return true;
		}
		// Side effect: this kills a vehicle-less avatar on a vehicle track but returns false, so
		// the death path ends the race on a later frame.
		if (player.flags.lifeTime > PLAYER_EQUIP_VEHICLE_TIME && this.currentVersus.track.vehicle != VehicleType.None && player.ActiveVehicle == null)
		{
			player.Kill(AvatarDeathType.Explode, 0);
		}
		return false;
	}
	/// <summary>
	/// Resumes the race clock and starts the avatar, the ghosts and the mission target together.
	/// </summary>
	public void StartRace()
	{
		GameLogic.ResumeRaceTime();
		CharHelper.GetAvatar().StartRace();
		MonoBehaviorSingleton<GhostManager>.Instance.StartRace();
		if (VersusMissionTarget.Instance)
		{
			VersusMissionTarget.Instance.startRace = true;
		}
		// Skill setup is skipped in tutorial level 1 only while the tutorial is unfinished.
		if (TutorialTrackGenerator.Instance.TutorialFinished || LevelStartPreferences.CurrentLevelSelect != 1)
		{
			this.InitSkillBeginState();
		}
	}
    /// <summary>
    /// Applies the start-of-race effects for the character's five skill ids, then the special-skill
    /// upgrades of each equipped item. RecoverSkillState undoes these in the same order.
    /// </summary>
    private void InitSkillBeginState()
    {
        ItemInfo info = Shop.Instance.GetCurrentCharacter();
        InitStateBySkillId(info.Skill1Id);
        InitStateBySkillId(info.Skill2Id);
        InitStateBySkillId(info.Skill3Id);
        InitStateBySkillId(info.Skill4Id);
        InitStateBySkillId(info.Skill5Id);
        ItemInfo snowboard = Shop.Instance.GetCurrentSnowboard();
        if (snowboard != null)
        {
            if (snowboard.specialSkillId != 0)
            {
                Upgrade(snowboard.specialSkillId, snowboard.specialSkillUpgradeNo);
            }
        }
        ItemInfo hat = Shop.Instance.GetCurrentHat();
        if (hat != null)
        {
            if (hat.specialSkillId != 0)
            {
                Upgrade(hat.specialSkillId, hat.specialSkillUpgradeNo);
            }
        }
        ItemInfo scarf = Shop.Instance.GetCurrentScarf();
        if (scarf != null)
        {
            if (scarf.specialSkillId != 0)
            {
                Upgrade(scarf.specialSkillId, scarf.specialSkillUpgradeNo);
            }
        }
        ItemInfo snowmobile = Shop.Instance.GetCurrentSnowmobile();
        if (snowmobile != null)
        {
            if (snowmobile.specialSkillId != 0)
            {
                Upgrade(snowmobile.specialSkillId, snowmobile.specialSkillUpgradeNo);
            }
        }
        ItemInfo jetpack = Shop.Instance.GetCurrentJetpack();
        if (jetpack != null)
        {
            if (jetpack.specialSkillId != 0)
            {
                Upgrade(jetpack.specialSkillId, jetpack.specialSkillUpgradeNo);
            }
        }
        ItemInfo mount = Shop.Instance.GetCurrentAirMount();
        if (mount != null)
        {
            if (mount.specialSkillId != 0)
            {
                Upgrade(mount.specialSkillId, mount.specialSkillUpgradeNo);
            }
        }
    }
    /// <summary>
    /// Each id can receive up to three treatments, each gated by the game mode: one extra unit for
    /// 200 and 203, one upgrade level for the six listed ids, and an immediate vehicle start for
    /// 104, 103, 101 and 112.
    /// </summary>
    private void InitStateBySkillId(int id)
    {
        if (GameModeManager.AllowPropNoUpgrade())
        {
            if (id == 200 || id == 203)
            {
                UpNo(id);
            }
        }
        if (GameModeManager.AllowSkillUpgrade())
        {
            if (id == 104 || id == 106 || id == 103 || id == 108 || id == 101 || id == 112)
            {
                Upgrade(id, 1);
            }else
            {
            }
        }
        if (GameModeManager.AllowSkillState())
        {
            if (id == 104)
            {
                _player.flags.VehicleHit(VehicleType.Snowmobile);
            }
            else if (id == 103)
            {
                _player.flags.VehicleHit(VehicleType.Snowball);
            }
            else if (id == 101)
            {
                _player.flags.VehicleHit(VehicleType.Jetpack);
            }
            else if (id == 112)
            {
                _player.flags.VehicleHit(VehicleType.Bird);
            }else
            {
            }
        }
    }
        /// <summary>
        /// Adds one to the item's count and saves it; DownNo reverses this.
        /// </summary>
        private void UpNo(int id)
    {
        Shop.Instance.GetItem(id).Count++;
        GameDataBase<GameData>.Instance.PurchaseItem(id, Shop.Instance.GetItem(id).Upgrades, Shop.Instance.GetItem(id).Count);
    }
    /// <summary>
    /// Upgrade levels actually added per item id this session. Downgrade reads it, so a recovery
    /// never removes more than was added.
    /// </summary>
    private Dictionary<int, int> appliedUpgrades = new Dictionary<int, int>();
    /// <summary>
    /// Raises the item's upgrade level by no, records the amount, and saves it. Nothing happens
    /// when the item is already at Upgradeable.
    /// </summary>
    private void Upgrade(int id,int no)
    {
        if (Shop.Instance.GetItem(id).Upgrades < Shop.Instance.GetItem(id).Upgradeable)
        {
            print(id + "{{{{{{{{{{{{{{{{{{{{{{{{{" + Shop.Instance.GetItem(id).Upgrades);
            Shop.Instance.GetItem(id).Upgrades += no ;
            int applied;
            // A missing id leaves applied at 0, so the first upgrade stores no.
            appliedUpgrades.TryGetValue(id, out applied);
            appliedUpgrades[id] = applied + no;
            print(id + "{{{{{{{{{{{{{{{{{{{{{{{{{" + Shop.Instance.GetItem(id).Upgrades);
            GameDataBase<GameData>.Instance.PurchaseItem(id, Shop.Instance.GetItem(id).Upgrades, Shop.Instance.GetItem(id).Count);
        }
        
    }

    /// <summary>
    /// Reverses InitSkillBeginState: removes the extra units and upgrade levels granted at the
    /// start.
    /// </summary>
    public void RecoverSkillState()
    {
        Debug.Log("Recover++++++++++++++++++++++++++++++++++++++++++++++");
        ItemInfo info = Shop.Instance.GetCurrentCharacter();
        RecoverSkillStateById(info.Skill1Id);
        RecoverSkillStateById(info.Skill2Id);
        RecoverSkillStateById(info.Skill3Id);
        RecoverSkillStateById(info.Skill4Id);
        RecoverSkillStateById(info.Skill5Id);
        ItemInfo snowboard = Shop.Instance.GetCurrentSnowboard();
        if (snowboard != null)
        {
            if (snowboard.specialSkillId != 0)
            {
                Downgrade(snowboard.specialSkillId, snowboard.specialSkillUpgradeNo);
            }
        }
        ItemInfo hat = Shop.Instance.GetCurrentHat();
        if (hat != null)
        {
            if (hat.specialSkillId != 0)
            {
                Downgrade(hat.specialSkillId, hat.specialSkillUpgradeNo);
            }
        }
        ItemInfo scarf = Shop.Instance.GetCurrentScarf();
        if (scarf != null)
        {
            if (scarf.specialSkillId != 0)
            {
                Downgrade(scarf.specialSkillId, scarf.specialSkillUpgradeNo);
            }
        }
        ItemInfo snowmobile = Shop.Instance.GetCurrentSnowmobile();
        if (snowmobile != null)
        {
            if (snowmobile.specialSkillId != 0)
            {
                Downgrade(snowmobile.specialSkillId, snowmobile.specialSkillUpgradeNo);
            }
        }
        ItemInfo jetpack = Shop.Instance.GetCurrentJetpack();
        if (jetpack != null)
        {
            if (jetpack.specialSkillId != 0)
            {
                Downgrade(jetpack.specialSkillId, jetpack.specialSkillUpgradeNo);
            }
        }
        ItemInfo mount = Shop.Instance.GetCurrentAirMount();
        if (mount != null)
        {
            if (mount.specialSkillId != 0)
            {
                Downgrade(mount.specialSkillId, mount.specialSkillUpgradeNo);
            }
        }
    }
    private void RecoverSkillStateById(int id)
    {
        if (GameModeManager.AllowPropNoUpgrade())
        {
            // && binds tighter than ||, so this reads as 200 with no shields used since the last
            // death, or 203 with no safety springs used.
            if (id == 200 && _player.flags.usedShieldsSinceLastDead == 0 || id == 203 && _player.flags.usedSafetySpringsSinceLastDead == 0)
            {
                DownNo(id);
            }
        }
        // Downgrade only removes what appliedUpgrades shows was added, so a skipped upgrade is not
        // taken back.
        if (GameModeManager.AllowSkillUpgrade())
        {
            if (id == 104 || id == 106 || id == 103 || id == 108 || id == 101 || id == 112)
            {
                Downgrade(id, 1);
            }
            else
            {
            }
        }
    }
    /// <summary>
    /// Lowers the item's count by one and saves it with its current upgrade level.
    /// </summary>
    private void DownNo(int id)
    {
        Shop.Instance.GetItem(id).Count--;
        GameDataBase<GameData>.Instance.PurchaseItem(id, Shop.Instance.GetItem(id).Upgrades, Shop.Instance.GetItem(id).Count);
    }
    /// <summary>
    /// Subtracts only what a matching Upgrade actually added. An Upgrade that found the item
    /// already at Upgradeable added nothing, so nothing is taken back.
    /// </summary>
    private void Downgrade(int id, int no)
    {
        int applied;
        // Also returns when the item was never upgraded or already recovered, so repeated calls
        // are harmless.
        if (!appliedUpgrades.TryGetValue(id, out applied) || applied < no)
        {
            return;
        }
        // For example, two Upgrade(104, 1) calls record 2; one Downgrade(104, 1) leaves 1 and
        // lowers the level by one.
        appliedUpgrades[id] = applied - no;
        print(id + "{{{{{{{{{{{{{{{{{{{{{{{{{" + Shop.Instance.GetItem(id).Upgrades);
        Shop.Instance.GetItem(id).Upgrades -=  no;
        GameDataBase<GameData>.Instance.PurchaseItem(id, Shop.Instance.GetItem(id).Upgrades, Shop.Instance.GetItem(id).Count);
        print(id + "{{{{{{{{{{{{{{{{{{{{{{{{{" + Shop.Instance.GetItem(id).Upgrades);
    }

	/// <summary>
	/// Single player needs one slot per ghost plus one for the player. A reply match needs the
	/// player and the sender. Other modes need only the player.
	/// </summary>
	private void InitEndRacePositions()
	{
		switch (GameModeManager.GetMode())
		{
		case GameMode.VersusSinglePlayer:
			this.endRacePositions = new VersusEndRacePosition[this.CurrentVersusSinglePlayer.ghosts.Length + 1];
			break;
		case GameMode.VersusMultiplayerReplyMatch:
			this.endRacePositions = new VersusEndRacePosition[2];
			break;
		default:
			this.endRacePositions = new VersusEndRacePosition[1];
			break;
		}
		for (int i = 0; i < this.endRacePositions.Length; i++)
		{
			this.endRacePositions[i] = new VersusEndRacePosition();
		}
	}
	/// <summary>
	/// Writes the player's result into slot 0 and each ghost's result into the following slots.
	/// Slots with no ghost get placeholders, then the array is sorted into finish order.
	/// </summary>
	private void UpdateEndRacePositions()
	{
		this.endRacePositions[0].isPlayer = true;
		this.endRacePositions[0].ghost = null;
		// The end time is stored in milliseconds and converted to seconds; 0 means the end was not
		// reached.
		this.endRacePositions[0].time = CharHelper.GetAvatarFlags().versusEndHitRaceTimeMs / 1000f;
		// A racer who reached the end counts as alive even if they died afterwards.
		this.endRacePositions[0].alive = (this.endRacePositions[0].time != 0f || CharHelper.GetAvatarAlive());
		List<GhostAvatar> ghosts = MonoBehaviorSingleton<GhostManager>.Instance.GetGhosts();
		switch (GameModeManager.GetMode())
		{
		case GameMode.VersusSinglePlayer:
			// Stops at whichever runs out first, the ghosts or the slots.
			for (int i = 0; i < ghosts.Count && i + 1 < this.endRacePositions.Length; i++)
			{
				VersusEndRacePosition position = this.endRacePositions[i + 1];
				GhostAvatar ghostAvatar = ghosts[i];
				position.isPlayer = false;
				position.ghost = ghostAvatar.ghostDescription;
				position.time = ghostAvatar.flags.versusEndHitRaceTimeMs / 1000f;
				position.alive = (position.time != 0f || ghostAvatar.Alive);
			}
			break;
		case GameMode.VersusMultiplayerReplyMatch:
			this.endRacePositions[1].isPlayer = false;
			// In this mode ghosts[0] must exist; its description is shown with the sender's
			// recorded time, and the sender is always treated as alive.
			this.endRacePositions[1].ghost = ghosts[0].ghostDescription;
			this.endRacePositions[1].time = this.CurrentVersusMultiplayer.matchData.SenderEndTimeMs / 1000f;
			this.endRacePositions[1].alive = true;
			break;
		}
		// Slots left without a ghost get an empty description, no time, and dead status, so they
		// sort after every living racer.
		if (ghosts.Count < this.endRacePositions.Length - 1)
		{
			for (int i = 1 + ghosts.Count; i < this.endRacePositions.Length; i++)
			{
				this.endRacePositions[i].isPlayer = false;
				this.endRacePositions[i].ghost = new GhostAvatarDescription();
				this.endRacePositions[i].time = 0f;
				this.endRacePositions[i].alive = false;
			}
		}
		// Sorting reorders the shared objects, so GetEndRacePosition(0) returns the leader.
		Array.Sort<VersusEndRacePosition>(this.endRacePositions, new Comparison<VersusEndRacePosition>(VersusManager.CompareEndRacePositions));
	}
	/// <summary>
	/// Orders racers: alive before dead, then finished before unfinished, then lower time. Ties put
	/// the player first, then the lower characterId. For example, an alive ghost at 40.1 s ranks
	/// ahead of the alive player at 42.5 s.
	/// </summary>
	private static int CompareEndRacePositions(VersusEndRacePosition p1, VersusEndRacePosition p2)
	{
		// Reference equality, so comparing an element with itself returns 0, as Array.Sort
		// expects.
		if (p1 == p2)
		{
			return 0;
		}
		if (p1.alive && !p2.alive)
		{
			return -1;
		}
		if (!p1.alive && p2.alive)
		{
			return 1;
		}
		if (!p1.alive && !p2.alive)
		{
			if (p1.isPlayer)
			{
				return -1;
			}
			if (p2.isPlayer)
			{
				return 1;
			}
			// The characterId difference gives a fixed order among ghosts with the same status.
			return p1.ghost.characterId - p2.ghost.characterId;
		}
		else
		{
			// Both racers are alive here; one who reached the end outranks one still without a
			// time.
			if (p1.time != 0f && p2.time == 0f)
			{
				return -1;
			}
			if (p1.time == 0f && p2.time != 0f)
			{
				return 1;
			}
			if (p1.time == 0f && p2.time == 0f)
			{
				if (p1.isPlayer)
				{
					return -1;
				}
				if (p2.isPlayer)
				{
					return 1;
				}
				return p1.ghost.characterId - p2.ghost.characterId;
			}
			else
			{
				if (p1.time < p2.time)
				{
					return -1;
				}
				if (p1.time > p2.time)
				{
					return 1;
				}
				if (p1.isPlayer)
				{
					return -1;
				}
				if (p2.isPlayer)
				{
					return 1;
				}
				return p1.ghost.characterId - p2.ghost.characterId;
			}
		}
	}
	/// <summary>
	/// Returns null before the first reset or when the index is past the end.
	/// </summary>
	public VersusEndRacePosition GetEndRacePosition(int index)
	{
		if (this.endRacePositions != null && index < this.endRacePositions.Length)
		{
			return this.endRacePositions[index];
		}
		return null;
	}
	/// <summary>
	/// Returns 0 before InitEndRacePositions has run.
	/// </summary>
	public int GetEndRacePositionsCount()
	{
		if (this.endRacePositions != null)
		{
			return this.endRacePositions.Length;
		}
		return 0;
	}
}
