/*
 * Holds the player's saved state: soft and hard cash, purchased items, missions, levels, strength,
 * completed mobs and daily multiplayer counts. Cash and item changes are also added up as deltas
 * in CashAction and ConsumableAction records. Save and Load run command chains in which each
 * callback starts the next step: serialize, JSON, pack, XOR with a device-bound key, base64,
 * PlayerPrefs, and the reverse. Sync reads the server copy and decodes it with the server key. It
 * compares it with a fresh local serialization and merges if they differ, then writes the result
 * back and clears the deltas. Any failure reports false to the sync callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData : GameDataBase<GameData>
{
    public delegate void OnInventoryChange(int id);
    public delegate void OnPlayerMoneyChange(int money);

	public event OnPlayerMoneyChange PlayerSoftCashChangeEvent;
	
	public event OnPlayerMoneyChange PlayerHardCashChangeEvent;
	
	public event OnInventoryChange InventoryChangeEvent;

	public const int MAX_LEVEL = 9;

	public const int FIRST_LEVEL = 0;

	public const int Player_Min_Level = 1;

	public const int MIN_BONUS_CAP = 2;

	public const int MAX_BONUS_CAP = 5;
	
	public float addCoin_Per;
	
	public float addScore_Per;
	
	public bool PendingEarningHardCash;
	
	public int PendingEarning;
	
	public int ItemId;
	
	public int ConsecutiveDays;
	
	/// <summary>
	/// AddItemsWithoutCounting reuses an entry with a matching id instead of adding a second one,
	/// so GetItem's first match is the entry that gets updated.
	/// </summary>
	public List<GameData.ItemData> PurchasedItems = new List<GameData.ItemData>();
	
	public int Highscore;
	
	public bool HighscoreSent;
	
	public DateTime LastDailyReward = DateTime.MinValue;
	
	public DateTime LastTwitterDate = DateTime.MinValue;
	
	public DateTime LastFacebookDate = DateTime.MinValue;
	
	private int level;
	
	private float playerexp;
	private bool isVip;

	private int playerStrength ;

    private bool endlessStrength ;

    private int starNo ;
	
	private int versusSinglePlayerStage;

    public int FailedNo = 0;
	
	/// <summary>
	/// Starts at Player_Min_Level, so the PlayerLevel clamp already holds before the setter is ever
	/// called.
	/// </summary>
	private int playerLevel = 1;
	
	private int currentXP;
	
	private int playedMultiplayerMatchesCount;
	
	public int MaxMultiplayerMatchesPerDay = 5;
	
	public int MultiplayerMatchCostInGems = 1;

    /// <summary>
    /// Defaults to DateTime.MinValue, so the count reads 0 at first and the first increment opens a
    /// new one-day window.
    /// </summary>
    private DateTime lastPlayedMultiplayerMatchesCountResetDate;

	public event OnMultiplayerMatchesCountChange MultiplayerMatchesCountChangeEvent;
	
	public delegate void OnMultiplayerMatchesCountChange(int count);
	
	private float percent = 1f;
	
	public const int MAX_USERS = 10;

	/// <summary>
	/// Holds the balance XORed with the same constant as softCashEncryptionKey. Starting equal to
	/// that constant makes the balance read as 0 until set.
	/// </summary>
	private int encryptedPlayerSoftCash = 2894323;
	
	private const int softCashEncryptionKey = 2894323;
	
	/// <summary>
	/// Same scheme as the soft cash field, using the hard cash constant.
	/// </summary>
	private int encryptedPlayerHardCash = 9759238;
	
	private const int hardCashEncryptionKey = 9759238;
	
	/// <summary>
	/// Net item count changes per id since the last successful server write. ClearActions subtracts
	/// the snapshot taken at sync start and drops entries that reach zero.
	/// </summary>
	public Dictionary<int, ConsumableAction> ConsumableActions = new Dictionary<int, ConsumableAction>();
	
	/// <summary>
	/// Net soft cash change since the last successful server write. Both soft cash setters that
	/// clamp add their delta here.
	/// </summary>
	public CashAction SoftCashAction = new CashAction(0);
	
	public CashAction HardCashAction = new CashAction(0);
	
	public XPAction XPAction = new XPAction(0);
	
	public int BonusCap = 2;
	
	public List<int> CompletedMissions = new List<int>();
	
	public int MissionsIteration;
	
	/// <summary>
	/// Stays null until SetActiveMissionsCount; all mission accessors check for null first.
	/// </summary>
	public GameData.MissionProgress[] ActiveMissionProgress;
	
	public List<GameData.CompletedMob> CompletedMobs = new List<GameData.CompletedMob>();

	/// <summary>
	/// Server-side XOR key, also mixed with the device identifier to build the local key.
	/// </summary>
	private string encryptionKey;
	
	/// <summary>
	/// Result slot for the encode chain: EncodeToBase64 returns whatever the callbacks left here.
	/// Either error handler resets it to empty.
	/// </summary>
	private string base64 = string.Empty;
	
	private string serverJson = string.Empty;

    /// <summary>
    /// Caller's sync callback; ForceWriteToServer clears it, so that path reports nothing.
    /// </summary>
    private GameData.OnWebDataStoreRes onWebDataStoreRes;

    private string localEncryption;

    /// <summary>
    /// Parsed server copy, kept between the compare and merge steps.
    /// </summary>
    private object serverSide;

    /// <summary>
    /// Local serialization, held until GD_MergeCommand runs.
    /// </summary>
    private object local;
	
	/// <summary>
	/// Snapshot of each ConsumableAction count taken just before a server decode starts.
	/// ClearActions uses it to keep only changes made after the snapshot.
	/// </summary>
	private Dictionary<int, int> lastConsumableActions;

	public delegate void OnWebDataStoreRes(bool result);
	
	/// <summary>
	/// A null localEncryption makes LocalEncryption fall back to the device identifier the first
	/// time a local key is built. The base constructor has already registered this object as the
	/// singleton.
	/// </summary>
	public GameData(string encryptionKey, string localEncryption = null)
	{
		this.localEncryption = localEncryption;
		GzipStreamUtil.Init();
		this.encryptionKey = encryptionKey;
	}

    /// <summary>
    /// Cached after the first read, so the device identifier is fetched at most once.
    /// </summary>
    private string LocalEncryption
	{
		get
		{
			if (this.localEncryption == null)
			{
				this.localEncryption = SystemInfo.deviceUniqueIdentifier;
			}
			return this.localEncryption;
		}
	}
	
	public int GetHighscore()
	{
		return this.Highscore;
	}
	
	/// <summary>
	/// Scans PlayerPrefs floats "Level0MaxScore" through "Level23MaxScore", truncates each to int
	/// and returns the largest of them and Highscore. Missing keys count as 0. With level scores
	/// 120.7 and 300.2 and Highscore 250, the result is 300.
	/// </summary>
	public int GetAllModelsHighScore()
	{
		int result = 0;
		
		for(int i = 0; i < 24; i++){
			int levelScore = (int)PlayerPrefs.GetFloat("Level"+ i + "MaxScore", 0f);
			if (levelScore > result) {
				result = levelScore;
			}
		}
		return (this.Highscore > result) ? this.Highscore : result;
	}
	
	public void SetHighscore(int score)
	{
		this.Highscore =score;
	}
	
	public void ClearCompletedMobs()
	{
        this.CompletedMobs.Clear();
    }

    /// <summary>
    /// Upsert by id: creates a record if none exists, otherwise overwrites end and removed in
    /// place.
    /// </summary>
    public void AddOrUpdateCompletedMob(int id, int end , bool removed)
    {
        GameData.CompletedMob mob = this.GetCompletedMob(id);
        if (mob == null)
        {
            mob = new GameData.CompletedMob();
            mob.id = id;
            mob.end = end;
            mob.removed = removed;
            this.CompletedMobs.Add(mob);
        }
        else
        {
			mob.removed = removed;
            mob.end = end;
        }
    }
	
	private bool IsMobAlreadyCompleted(int id)
	{
		return this.GetCompletedMob(id) != null;
	}
	
	private GameData.CompletedMob GetCompletedMob(int id)
	{
        foreach (GameData.CompletedMob mob in this.CompletedMobs)
		{
			if (mob.id == id)
			{
				return mob;
			}
		}
		return null;
	}
	
	public int[] GetCompletedMissions()
	{
		return this.CompletedMissions.ToArray();
	}
	
	/// <summary>
	/// Replaces the whole list, skipping repeated mission ids. An empty array leaves it empty.
	/// </summary>
	public void SetCompletedMissions(Mission[] completedMissions)
	{
		this.CompletedMissions.Clear();
		foreach (Mission mission in completedMissions)
		{
			if (!this.CompletedMissions.Contains(mission.id))
			{
				this.CompletedMissions.Add(mission.id);
			}
		}
	}
	
	public void SetMissionComplete(int id)
	{
        if (!this.CompletedMissions.Contains(id))
        {
            this.CompletedMissions.Add(id);
        }
	}
	
	/// <summary>
	/// Discards any existing progress. The new slots stay null until SetActiveMissionProgress fills
	/// them.
	/// </summary>
	public void SetActiveMissionsCount(int count)
	{
		this.ActiveMissionProgress = new GameData.MissionProgress[count];
	}
	
	/// <summary>
	/// An out-of-range index, or a call made before SetActiveMissionsCount, is ignored without
	/// error.
	/// </summary>
	public void SetActiveMissionProgress(int idx, int missionId, int difficulty, int iteration, int progress, float percent)
	{
		if (this.ActiveMissionProgress != null && idx >= 0 && idx < this.ActiveMissionProgress.Length)
		{
			this.ActiveMissionProgress[idx] = new GameData.MissionProgress();
			this.ActiveMissionProgress[idx].id = missionId;
			this.ActiveMissionProgress[idx].difficulty = difficulty;
			this.ActiveMissionProgress[idx].iteration = iteration;
			this.ActiveMissionProgress[idx].progress = progress;
			this.ActiveMissionProgress[idx].percent = percent;
		}
	}
	
	public void SetActiveMissionProgress(int idx, Mission mission)
	{
		if (this.ActiveMissionProgress != null && idx >= 0 && idx < this.ActiveMissionProgress.Length)
		{
			this.ActiveMissionProgress[idx] = new GameData.MissionProgress();
			this.ActiveMissionProgress[idx].id = mission.id;
			this.ActiveMissionProgress[idx].difficulty = mission.difficulty;
			this.ActiveMissionProgress[idx].iteration = mission.iteration;
			this.ActiveMissionProgress[idx].progress = mission.progress;
			// With ParameterAmount 0, percent keeps its default 0 and no division happens.
			// Progress 3 of 12 gives 0.25.
			if (mission.ParameterAmount != 0)
			{
				this.ActiveMissionProgress[idx].percent = (float)mission.progress / (float)mission.ParameterAmount;
			}
		}
	}
	
	public GameData.MissionProgress[] GetActiveMissionProgress()
	{
		return this.ActiveMissionProgress;
	}
	
	/// <summary>
	/// Returns null for an out-of-range index or an unfilled slot.
	/// </summary>
	public GameData.MissionProgress GetActiveMissionsProgress(int idx)
	{
		if (this.ActiveMissionProgress != null && idx >= 0 && idx < this.ActiveMissionProgress.Length)
		{
			return this.ActiveMissionProgress[idx];
		}
		return null;
	}
	
	public int CurrentXP
	{
		get
		{
			return this.currentXP;
		}
		set
		{
			this.currentXP = value;
		}
	}

    /// <summary>
    /// Clamped to FIRST_LEVEL through MAX_LEVEL: 12 is stored as 9 and -1 as 0.
    /// </summary>
    public int Level
	{
		get
		{
			return this.level;
		}
		set
		{
			this.level = value;
			if (this.level > MAX_LEVEL)
			{
				this.level = MAX_LEVEL;
			}
			else if (this.level < FIRST_LEVEL)
			{
				this.level = FIRST_LEVEL;
			}
		}
	}
	
	/// <summary>
	/// Clamped to 1 through 9; 0 is stored as 1.
	/// </summary>
	public int PlayerLevel
	{
		get
		{
			return this.playerLevel;
		}
		set
		{
			this.playerLevel = value;
			if (this.playerLevel > MAX_LEVEL)
			{
				this.playerLevel = MAX_LEVEL;
			}
			else if (this.playerLevel < Player_Min_Level)
			{
				this.playerLevel = Player_Min_Level;
			}
		}
	}

	public float PlayerExp {
		get {
			return this.playerexp;
		}
		set {
			this.playerexp=value;
		}
	}

	public bool IsVIP {
		get {
			return this.isVip;
		}
		set {
			this.isVip=value;
		}
	}

	/// <summary>
	/// In the editor the value lives in the PlayerPrefs key "PlayerStrength" instead of the field,
	/// so it persists between play sessions. Both paths cap at 99 but set no lower bound.
	/// </summary>
	public int PlayerStrength {
        get { 
			if(Application.isEditor){
				return PlayerPrefs.GetInt("PlayerStrength",0); 
			}
			return this.playerStrength;
        }
       	set { 
			if(Application.isEditor){ 
				PlayerPrefs.SetInt("PlayerStrength",value); 
            	if(PlayerPrefs.GetInt("PlayerStrength",0) > 99){ PlayerPrefs.SetInt("PlayerStrength",99);} //限制体力
			}else{
				this.playerStrength=value;
            	if(playerStrength > 99){this.playerStrength = 99;}				
			}
        }
   	}

    /// <summary>
    /// Editor path stores 2 for true and 1 for false under "Endless". A missing key reads as -1 and
    /// so as false.
    /// </summary>
    public bool EndlessStrength {
        get {     
			if(Application.isEditor){   
                if (PlayerPrefs.GetInt("Endless", -1) == 2)
                    return true;
                return false;
            }
			return this.endlessStrength;
        }
        set {           
			if(Application.isEditor){  
                if (value)
                    PlayerPrefs.SetInt("Endless", 2);
                else PlayerPrefs.SetInt("Endless", 1);
			}else{
				this.endlessStrength=value;
			}
        }
    }

    public int StarNo {
        get { return this.starNo; }
        set { this.starNo = value; }
    }
	
	public int VersusSinglePlayerStage
	{
		get { return this.versusSinglePlayerStage; }
		set { this.versusSinglePlayerStage = value; }
	}
	
	/// <summary>
	/// After a full day since the reset date the getter reports 0 but leaves the stored count
	/// unchanged. The setter writes the raw count without touching the date.
	/// </summary>
	public int PlayedMultiplayerMatchesCount
	{
		get 
		{
			if((DateTime.Now - this.lastPlayedMultiplayerMatchesCountResetDate).TotalDays >= 1)
			{
				return 0;
			}
			return this.playedMultiplayerMatchesCount;
		}
		set 
		{
			this.playedMultiplayerMatchesCount = value;
		}
	}
	
	/// <summary>
	/// Never negative: with a limit of 5 and 7 played it returns 0, not -2.
	/// </summary>
	public int AvailableMultiplayerMatchesCount
	{
		get
		{
			return Math.Max(this.MaxMultiplayerMatchesPerDay - this.PlayedMultiplayerMatchesCount, 0);
		}
	}
	
	public DateTime LastPlayedMultiplayerMatchesCountResetDate
	{
		get { return this.lastPlayedMultiplayerMatchesCountResetDate; }
		set { this.lastPlayedMultiplayerMatchesCountResetDate = value; }
	}

    /// <summary>
    /// When a day has passed, a new window opens at the current time before counting, so the first
    /// match of a day leaves the count at 1. The event receives the raw stored count.
    /// </summary>
    public  void IncrementPlayedMultiplayerMatchesCount()
    {
        if ((DateTime.Now - this.lastPlayedMultiplayerMatchesCountResetDate).TotalDays >= 1)
        {
            this.lastPlayedMultiplayerMatchesCountResetDate = DateTime.Now;
            this.playedMultiplayerMatchesCount = 0;
        }
        this.playedMultiplayerMatchesCount++;
        SendMultiplayerMatchesCountChangedEvent();
    }

    public  void SendMultiplayerMatchesCountChangedEvent()
    {
        if (MultiplayerMatchesCountChangeEvent != null)
        {
            MultiplayerMatchesCountChangeEvent(this.playedMultiplayerMatchesCount);
        }
    }
	
	public float Percent
	{
		get
		{
			return this.percent;
		}
		set
		{
			this.percent = value;
		}
	}

	/// <summary>
	/// XOR codec over the backing field; applying the same constant twice returns the original
	/// value.
	/// </summary>
	private int playerSoftCash
	{
		get
		{
			return this.encryptedPlayerSoftCash ^ 2894323;
		}
		set
		{
			this.encryptedPlayerSoftCash = (value ^ 2894323);
		}
	}

    /// <summary>
    /// Negative input becomes 0. The delta is added before SetPlayerSoftCash overwrites the old
    /// balance, which it reads. Going from 100 to 70 adds -30; setting -5 stores 0 and adds -70.
    /// </summary>
    public int PlayerSoftCash
	{
		get
		{
			return this.playerSoftCash;
		}
		set
		{
			int val = value;
			if (val < 0)
			{
				val = 0;
			}
			this.SoftCashAction.Cash += val - this.PlayerSoftCash;
			this.SetPlayerSoftCash(val);
		}
	}

	/// <summary>
	/// Stores the value as given, with no clamp and no delta, then raises the change event.
	/// </summary>
	public void SetPlayerSoftCash(int money)
	{
		this.playerSoftCash = money;
		this.SendPlayerSoftCashEvent();
	}
	
	/// <summary>
	/// Same clamp and delta as the PlayerSoftCash setter, but raises no event.
	/// </summary>
	public void SetPlayerSoftCashWithoutEvent(int money)
	{
		int val = money;
		if (val < 0)
		{
			val = 0;
		}
		this.SoftCashAction.Cash += val - this.PlayerSoftCash;
		this.playerSoftCash = val;
	}
	
	public void SendPlayerSoftCashEvent()
	{
		if (this.PlayerSoftCashChangeEvent != null)
		{
			this.PlayerSoftCashChangeEvent(this.playerSoftCash);
		}
	}

	private int playerHardCash
	{
		get
		{
			return this.encryptedPlayerHardCash ^ 9759238;
		}
		set
		{
			this.encryptedPlayerHardCash = (value ^ 9759238);
		}
	}

    /// <summary>
    /// Mirrors PlayerSoftCash, using the hard cash codec and HardCashAction.
    /// </summary>
    public int PlayerHardCash
	{
		get
		{
			return this.playerHardCash;
		}
		set
		{
			int val = value;
			if (val < 0)
			{
				val = 0;
			}
			this.HardCashAction.Cash += val - this.PlayerHardCash;
			this.SetPlayerHardCash(val);
		}
	}

	public void SetPlayerHardCash(int money)
	{
		this.playerHardCash = money;
		this.SendPlayerHardCashEvent();
	}
	
	public void SetPlayerHardCashWithoutEvent(int money)
	{
		int val = money;
		if (val < 0)
		{
			val = 0;
		}
		this.HardCashAction.Cash += val - this.PlayerHardCash;
		this.playerHardCash = val;
	}
	
	public void SendPlayerHardCashEvent()
	{
		if (this.PlayerHardCashChangeEvent != null)
		{
			this.PlayerHardCashChangeEvent(this.playerHardCash);
		}
	}
	
	/// <summary>
	/// Values above MAX_BONUS_CAP are lowered to it; all others are stored as given.
	/// </summary>
	public void SetBonusCap(int bonusCap)
	{
		this.BonusCap = bonusCap;
		if (this.BonusCap > MAX_BONUS_CAP)
		{
			this.BonusCap = MAX_BONUS_CAP;
		}
	}
	
	/// <summary>
	/// Sets the item count rather than adding to it, and records the difference as a consumable
	/// delta. GetItem runs first so the old count is read before it is overwritten. Owning 3 and
	/// passing 5 records +2; a new item with 4 records +4. A count of 0 or less records no delta.
	/// </summary>
	public void AddItemWithoutEvent(int id, int upgrades, int count)
	{
        GameData.ItemData item = this.GetItem(id);
		int num = count;
		if (item != null)
		{
			num -= item.Count;
		}
		this.AddItemsWithoutCounting(id, upgrades, count);
		if (count > 0)
		{
			if (!this.ConsumableActions.ContainsKey(id))
			{
				this.ConsumableActions[id] = new ConsumableAction(id, num);
			}
			else
			{
				ConsumableActions[id].Count+=num;
			}
		}
	}
	
	/// <summary>
	/// Overwrites the id, upgrade and count of an existing entry, or appends a new one.
	/// </summary>
	public void AddItemsWithoutCounting(int id, int upgrades, int count)
	{
        GameData.ItemData item = this.GetItem(id);
		if (item == null)
		{
            item = new GameData.ItemData();
			this.PurchasedItems.Add(item);
		}
		item.Id = id;
		item.Upgrade = upgrades;
		item.Count = count;
	}
	
	public void PurchaseItem(int id, int upgrades, int count)
	{
		this.AddItemWithoutEvent(id, upgrades, count);
		if (this.InventoryChangeEvent != null)
		{
			this.InventoryChangeEvent(id);
		}
	}
	
	/// <summary>
	/// Lowers the count by one, floored at 0, and records a -1 delta whenever the item exists, even
	/// if it was already at 0. The inventory event fires even for unknown ids, which return 0.
	/// </summary>
	public int ConsumeItem(int id)
	{
        GameData.ItemData item = this.GetItem(id);
		int result = 0;
		if (item != null)
		{
			result = item.Count - 1;
			if (result < 0)
			{
				result = 0;
			}
			item.Count = result;
			if (!this.ConsumableActions.ContainsKey(id))
			{
				this.ConsumableActions[id] = new ConsumableAction(id, -1);
			}
			else
			{
				ConsumableActions[id].Count--;
			}
		}
		if (this.InventoryChangeEvent != null)
		{
			this.InventoryChangeEvent(id);
		}
		return result;
	}
	
	public int GetItemUpgrades(int id)
	{
        GameData.ItemData item = this.GetItem(id);
		if (item != null)
		{
			return item.Upgrade;
		}
		return 0;
	}
	
	public int GetItemCount(int id)
	{
        GameData.ItemData item = this.GetItem(id);
		if (item != null)
		{
			return item.Count;
		}
		return 0;
	}
	
	public bool IsItemPurchased(int id)
	{
		return this.GetItem(id) != null;
	}

	public GameData.ItemData GetItem(int id)
	{
        foreach (GameData.ItemData item in this.PurchasedItems)
		{
			if (item.Id == id)
			{
				return item;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The returned string is this.base64 as it stands when Execute returns. It holds this run's
	/// result only if the whole callback chain has finished by then, and it is empty after an
	/// error.
	/// </summary>
	protected override string OnEncodeToBase64()
	{
        new GD_SerializeCommand(this, new Action<object>(this.OnSerializeSuccess), new Action<string>(this.OnEncodeError)).Execute();
        return this.base64;
	}
	
	private void OnSerializeSuccess(object serialized)
	{
		string json = MiniJSON.jsonEncode(serialized);
        new GD_PackCommand(this, json, new Action<byte[]>(this.OnPackSuccess), new Action<string>(this.OnEncodeError)).Execute();
	}
	
	private void OnPackSuccess(byte[] packed)
	{
		// Local key, so the saved string is bound to the device identifier or to the
		// localEncryption given at construction.
		byte[] encrypted = this.EncryptLocal(packed);
        new GD_EncodeCommand(this, encrypted, new Action<string>(this.OnEncodeSuccess), new Action<string>(this.OnEncodeError)).Execute();
	}
	
    private void OnEncodeSuccess(string base64)
	{
		this.base64 = base64;
	}
	
    private void OnEncodeError(string error)
	{
		this.base64 = string.Empty;
	}
	
	protected override void OnDecodeFromBase64(string base64)
	{
        // Reverse of the encode chain: base64 decode, DecryptLocal, unpack, JSON decode, then
        // GD_DeserializeCommand on this object.
        new GD_DecodeCommand(this, base64, new Action<byte[]>(this.OnDecodeSuccess), new Action<string>(this.OnDecodeError)).Execute();
	}
	
	private void OnDecodeSuccess(byte[] packed)
	{
		byte[] decrypted = this.DecryptLocal(packed);
		new GD_UnpackCommand(this, decrypted, new Action<string>(this.OnUnpackSuccess), new Action<string>(this.OnDecodeError)).Execute();
	}
	
	private void OnUnpackSuccess(string json)
	{
		object serialized = MiniJSON.jsonDecode(json);
		new GD_DeserializeCommand(this, serialized, new Action<GameData>(this.OnDeserializeSuccess), new Action<string>(this.OnDecodeError)).Execute();
	}
	
	private void OnDeserializeSuccess(GameData gd)
	{
	}
	
    private void OnDecodeError(string error)
	{
		this.base64 = string.Empty;
	}
    public  void Save()
    {
        this.Save(false);
    }
    public  void Save(bool force)
	{
        // Per-user key when the social user has an id, such as "GameData_abc" for id "abc", so
        // each signed-in user on a device gets a separate save. Otherwise the shared "GameData"
        // key is used.
        string key = "GameData";
        if (Social.localUser.id != null && Social.localUser.id != string.Empty)
		{
            key = string.Format("GameData_{0}", Social.localUser.id);
		}
        // An encode error stores an empty string, which Load then treats as no save.
        PlayerPrefsWrapper.SetString(key, this.EncodeToBase64());
	}
	
	public  void Load()
	{
        string key = "GameData";
        if (Social.localUser.id != null && Social.localUser.id != string.Empty)
		{
            key = string.Format("GameData_{0}", Social.localUser.id);
		}
        // Must build the same key as Save, or a signed-in user would read the shared slot.
        string data = PlayerPrefsWrapper.GetString(key, string.Empty);
		if (data != string.Empty)
		{
			this.DecodeFromBase64(data);
		}
	}

	public void ForceWriteToServer()
	{
        // Clearing the callback means this write reports no result to any earlier Sync caller.
        this.onWebDataStoreRes = null;
        // Skips reading and merging and goes straight to the final serialize, pack, encrypt and
        // write steps.
        new GD_SerializeCommand(this, new Action<object>(this.OnSerializeFinalVersionSuccess), new Action<string>(this.OnMergeError)).Execute();
	}
	
	public void Sync(GameData.OnWebDataStoreRes onSync)
	{
		this.onWebDataStoreRes = onSync;
		// The result arrives in OnReadData as a success flag plus a base64 string or an error
		// text.
		SolnoLioDataStore.ReadData(new BackendRes(this.OnReadData));
	}
	
	/// <summary>
	/// Runs the server-merge path on data the caller already holds, taking the same consumable
	/// snapshot as OnReadData. It keeps whatever sync callback was set before.
	/// </summary>
	public void Sync(string playerGameData)
	{
		this.lastConsumableActions = new Dictionary<int, int>();
		foreach (ConsumableAction cAction in this.ConsumableActions.Values)
		{
			this.lastConsumableActions[cAction.Id] = cAction.Count;
		}
		new GD_DecodeCommand(this, playerGameData, new Action<byte[]>(this.OnDecodeServerSuccess), new Action<string>(this.OnMergeError)).Execute();
	}
	
	private void OnReadData(bool res, string base64)
	{
		if (res)
		{
			// No server copy yet: the local state is written up as-is.
			if (base64 == null || base64 == string.Empty)
			{
				new GD_SerializeCommand(this, new Action<object>(this.OnSerializeFinalVersionSuccess), new Action<string>(this.OnMergeError)).Execute();
			}
			else
			{
				this.lastConsumableActions = new Dictionary<int, int>();
				foreach (ConsumableAction cAction in this.ConsumableActions.Values)
				{
					this.lastConsumableActions[cAction.Id] = cAction.Count;
				}
                new GD_DecodeCommand(this, base64, new Action<byte[]>(this.OnDecodeServerSuccess), new Action<string>(this.OnMergeError)).Execute();
			}
		}
		else
		{
			if (this.onWebDataStoreRes != null)
			{
				this.onWebDataStoreRes(false);
			}
			// The failure has already been reported. ForceWriteToServer then clears the callback,
			// so the forced write adds no second report.
			if (base64 == "State key not found")
			{
                Debug.Log("Key not found, forcing writing to cloud...");
                this.ForceWriteToServer();
			}
		}
	}

    private void OnDecodeServerSuccess(byte[] packed)
	{
		// Server data uses the plain server key, not the device-bound local key.
		byte[] decrypted = this.DecryptServer(packed);
        new GD_UnpackCommand(this, decrypted, new Action<string>(this.OnUnpackServerSuccess), new Action<string>(this.OnMergeError)).Execute();
	}
	
    private void OnUnpackServerSuccess(string json)
	{
		this.serverJson = json;
		this.serverSide = MiniJSON.jsonDecode(this.serverJson);
        new GD_SerializeCommand(this, new Action<object>(this.OnSerializeLocalSuccess), new Action<string>(this.OnMergeError)).Execute();
	}
	
	private void OnSerializeLocalSuccess(object local)
	{
		this.local = local;
        new GD_CompareCommand(this, local, this.serverSide, new Action<bool>(this.OnCompareResult)).Execute();
	}
	
	/// <summary>
	/// Equal copies go through OnMergeError, so the callback gets false and nothing is written. The
	/// deltas are not cleared either.
	/// </summary>
	private void OnCompareResult(bool result)
	{
        if (!result)
        {
            new GD_MergeCommand(this, this.serverSide, this.local, new Action<object>(this.OnMergeSuccess), new Action<string>(this.OnMergeError)).Execute();
        }
        else
        {
            this.OnMergeError("OnSerializeLocalSuccess: No merge needed...");
        }
	}
	
	private void OnMergeSuccess(object final)
	{
		new GD_DeserializeCommand(this, final, new Action<GameData>(this.OnDeserializeMergeSuccess), new Action<string>(this.OnMergeError)).Execute();
	}
	
	/// <summary>
	/// The merged state has been deserialized into this object, which is then serialized again so
	/// the upload matches the in-memory state.
	/// </summary>
	private void OnDeserializeMergeSuccess(GameData gd)
	{
		new GD_SerializeCommand(this, new Action<object>(this.OnSerializeFinalVersionSuccess), new Action<string>(this.OnMergeError)).Execute();
	}
	
	private void OnSerializeFinalVersionSuccess(object obj)
	{
		string json = MiniJSON.jsonEncode(obj);
		new GD_PackCommand(this, json, new Action<byte[]>(this.OnPackFinalSuccess), new Action<string>(this.OnMergeError)).Execute();
	}
	
	private void OnPackFinalSuccess(byte[] packed)
	{
        var encrypted = this.EncryptServer(packed);
        new GD_EncodeCommand(this,encrypted, new Action<string>(this.OnEncodeFinalSuccess), new Action<string>(this.OnMergeError)).Execute();
	}
	
	private void OnEncodeFinalSuccess(string base64)
	{
        // With cloud use off, the sync reports false and nothing is uploaded.
        if (ConfigParams.Instance.useCloud)
            SolnoLioDataStore.WriteData(base64, true, new BackendRes(this.OnWriteToServer));
        else if (this.onWebDataStoreRes != null)
			this.onWebDataStoreRes(false);
		
	}
	
	/// <summary>
	/// Runs only after a successful upload. With a snapshot count of -2 and a current count of -3,
	/// one consume happened during the sync, so -1 is kept. Entries that net to 0 are dropped. Cash
	/// deltas reset to 0 and the state is saved locally.
	/// </summary>
	private void ClearActions()
	{
		if (this.lastConsumableActions!=null)
		{
			foreach (int id in this.lastConsumableActions.Keys)
			{
				if (this.ConsumableActions.ContainsKey(id))
				{
					this.ConsumableActions[id].Count -= this.lastConsumableActions[id];
				}
			}
			Dictionary<int, ConsumableAction> newActions = new Dictionary<int, ConsumableAction>();
			foreach (ConsumableAction cAction in ConsumableActions.Values)
			{
				if (cAction.Count != 0)
					newActions[cAction.Id] = cAction;
			}
			ConsumableActions = newActions;
		}
		this.SoftCashAction.Cash = 0;
		this.HardCashAction.Cash = 0;
		this.Save();
	}
	
	private void OnWriteToServer(bool res, string data)
	{
		if (res)
		{
			this.ClearActions();
            if (this.onWebDataStoreRes != null)
			{
				this.onWebDataStoreRes(true);
			}
		}
        else if (this.onWebDataStoreRes != null)
		{
			this.onWebDataStoreRes(false);
		}
	}
	
	private void OnMergeError(string error)
	{
        if (this.onWebDataStoreRes != null)
		{
			this.onWebDataStoreRes(false);
		}
	}
	
	protected override byte[] EncryptServer(byte[] data)
	{
		return XOREncryption.Encrypt(data, this.encryptionKey);
	}
	
	protected override byte[] DecryptServer(byte[] data)
	{
		return XOREncryption.Decrypt(data, this.encryptionKey);
	}

	protected override byte[] EncryptLocal(byte[] data)
	{
		// Derives the local key from both the server key and the device identifier.
		string localKey = XOREncryption.Encrypt(this.encryptionKey, this.LocalEncryption);
		return XOREncryption.Encrypt(data, localKey);
	}
	
	protected override byte[] DecryptLocal(byte[] data)
	{
		string localKey = XOREncryption.Encrypt(this.encryptionKey, this.LocalEncryption);
		return XOREncryption.Decrypt(data, localKey);
	}
	
	/// <summary>
	/// One inventory entry: item id, upgrade level and owned count.
	/// </summary>
	public class ItemData
	{
		public int Id;
		
		public int Upgrade;
		
		public int Count;
		
		public ItemData()
		{
		}
	}
	
	/// <summary>
	/// One active mission slot, with a percent set from progress over ParameterAmount when that is
	/// known.
	/// </summary>
	public class MissionProgress
	{
		public int id;
		
		public int progress;
		
		public int difficulty;
		
		public int iteration;
		
		public float percent;
		
		public MissionProgress()
		{
		}
    }

    /// <summary>
    /// Completion record keyed by id, updated in place by AddOrUpdateCompletedMob.
    /// </summary>
    public class CompletedMob
    {
        public int id; 
		public int end;
		public bool removed = false;
        
    }

}
