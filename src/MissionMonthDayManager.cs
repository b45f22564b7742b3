/*
 * Runs the daily and weekly mission system: static play counters, star and sun balances, the
 * catalog of mission kinds and two arrays of MissionMonthDayGUI slots. Awake builds the catalog
 * and loads saved values. On a new calendar day it rerolls the day slots, and also the week slots
 * once seven days of the year have passed or the year has wrapped. Slots measure progress as a
 * counter minus a per-type baseline that ResetData and RefreshCost move. Rewards return through
 * AddStar and AddSun, and SaveData writes every counter and balance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionMonthDayManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the other mission classes reach the manager through it.
    /// </summary>
    public static MissionMonthDayManager Instance;
    public bool isPop;
    public static bool isGoldWorld;
    /// <summary>
    /// Running totals that GetDataByType reads; the float ones are truncated to int whenever they
    /// are stored or compared.
    /// </summary>
    public static int GetScores;
    public static float Sprint_Time;
    public static float Snowball_Time;
    public static float Car_Time;
    public static int Leopard_Time;
    public static int Risk_Count;
    public static float GoldWorld_Count;
    public static int Fruit_Count;
    public static float DayMonthMultiple = 7f;
    public static int MyStarNum;
    public static int MySunNum;
    /// <summary>
    /// Transition name that the Close button returns to; null or empty means "GoNext".
    /// </summary>
    public string CallName;
    public GUI3DText starNumText;
    public GUI3DText sunNumText;
    public GUI3DObject starRole;
    public GUI3DObject sunRole;
    public MissionMonthDayGUI[] missionDays;
    public MissionMonthDayGUI[] missionWeeks;
    public int StarRoleID;
    /// <summary>
    /// Candidate shop item ids for the star reward; Init removes the owned ones from this list
    /// while picking.
    /// </summary>
    private List<int> StarRoles = new List<int> { 15, 8, 26, 22, 10 };
    public int SunRoleID;
    /// <summary>
    /// Candidate shop item ids for the sun reward, handled the same way as StarRoles.
    /// </summary>
    private List<int> SunRoles = new List<int> { 18, 19, 4505 };
    /// <summary>
    /// Maps each role id in StarRoles and SunRoles to the GUI3DSkinType value that draws it; every
    /// candidate needs an entry, or the lookup in Init throws.
    /// </summary>
    public Dictionary<int, int> Skins = new Dictionary<int, int>();
    public Dictionary<string, MissionMonthDayData> MissionAll = new Dictionary<string, MissionMonthDayData>();
    /// <summary>
    /// Shuffled in place by MissionRank. Refresh gives slot i the type at index i, so neither slot
    /// array may be longer than these eight entries.
    /// </summary>
    private string[] missionType = new string[] { "GetScores", "Sprint_Time", "Snowball_Time", "Car_Time", "Leopard_Time", "Risk_Count", "GoldWorld_Count", "Fruit_Count" };
    /// <summary>
    /// Working list for RefreshCost; it loses the claimed types and is rebuilt between the day pass
    /// and the week pass.
    /// </summary>
    public List<string> missionTypeTemp = new List<string> { "GetScores", "Sprint_Time", "Snowball_Time", "Car_Time", "Leopard_Time", "Risk_Count", "GoldWorld_Count", "Fruit_Count" };
    public float realTime;
    public bool isDelay;

    /// <summary>
    /// Invoked once by Update after the 0.5 s delay, then cleared.
    /// </summary>
    public event Action<GUI3DPopupManager.PopupResult> CallBackEvent;

    /// <summary>
    /// Stops at the first day or week slot with a claimable reward and records the result in isPop.
    /// Each slot's CheckComplete also re-runs its Init, which redraws it.
    /// </summary>
    public bool CheckComplete()
    {
        for (int i = 0; i < this.missionDays.Length; i++)
        {
            if (this.missionDays[i].CheckComplete())
            {
                this.isPop = true;
                return true;
            }
        }
        for (int j = 0; j < this.missionWeeks.Length; j++)
        {
            if (this.missionWeeks[j].CheckComplete())
            {
                this.isPop = true;
                return true;
            }
        }
        this.isPop = false;
        return false;
    }

    /// <summary>
    /// Rerolls only the slots whose rewards are unclaimed, removing claimed slots' types first so
    /// new picks never duplicate them. For example, with three day slots and slot 1 claimed on
    /// Car_Time, slots 0 and 2 get the first two of the seven shuffled remaining types. Each new
    /// type's baseline is set to its current counter, so progress starts at zero.
    /// </summary>
    public void RefreshCost()
    {
        for (int i = 0; i < this.missionDays.Length; i++)
        {
            if (!this.missionDays[i].CanRefresh)
            {
                this.missionTypeTemp.Remove(this.missionDays[i].missionType);
            }
        }
        for (int j = 0; j < this.missionTypeTemp.Count; j++)
        {
            int index = UnityEngine.Random.Range(0, this.missionTypeTemp.Count);
            string str = this.missionTypeTemp[j];
            this.missionTypeTemp[j] = this.missionTypeTemp[index];
            this.missionTypeTemp[index] = str;
        }
        int typeIndex = 0;
        for (int k = 0; k < this.missionDays.Length; k++)
        {
            if (this.missionDays[k].CanRefresh)
            {
                // The baseline is written before Refresh because Refresh runs the slot's Init,
                // which reads it.
                PlayerPrefs.SetInt(this.missionTypeTemp[typeIndex] + "_0", this.GetDataByType(this.missionTypeTemp[typeIndex]));
                this.missionDays[k].Refresh(this.missionTypeTemp[typeIndex]);
                typeIndex++;
            }
        }
        // A fresh list, so the week pass excludes only the types of claimed week slots.
        this.missionTypeTemp = new List<string> { "GetScores", "Sprint_Time", "Snowball_Time", "Car_Time", "Leopard_Time", "Risk_Count", "GoldWorld_Count", "Fruit_Count" };
        typeIndex = 0;
        for (int m = 0; m < this.missionWeeks.Length; m++)
        {
            if (!this.missionWeeks[m].CanRefresh)
            {
                this.missionTypeTemp.Remove(this.missionWeeks[m].missionType);
            }
        }
        for (int n = 0; n < this.missionTypeTemp.Count; n++)
        {
            int index = UnityEngine.Random.Range(0, this.missionTypeTemp.Count);
            string str2 = this.missionTypeTemp[n];
            this.missionTypeTemp[n] = this.missionTypeTemp[index];
            this.missionTypeTemp[index] = str2;
        }
        for (int w = 0; w < this.missionWeeks.Length; w++)
        {
            if (this.missionWeeks[w].CanRefresh)
            {
                PlayerPrefs.SetInt(this.missionTypeTemp[typeIndex] + "_0", this.GetDataByType(this.missionTypeTemp[typeIndex]));
                this.missionWeeks[w].Refresh(this.missionTypeTemp[typeIndex]);
                typeIndex++;
            }
        }
    }

    private void Awake()
    {
        Instance = this;
        this.Init();
        // Dates compared as yyyyMMdd integers keep calendar order across month and year ends, so
        // any later day gives a positive difference. A same-day relaunch gives 0 and skips the
        // refresh.
        string a = DateTime.Now.ToString("yyyyMMdd");
        int dateDiff = int.Parse(a) - int.Parse(PlayerPrefs.GetString("RefreshTIME", "20150301"));
        if (dateDiff > 0)
        {
            PlayerPrefs.SetString("RefreshTIME", a);
            int dayOfYear = DateTime.Now.DayOfYear;
            if (PlayerPrefs.HasKey("DayOfYear"))
            {
                int lastDayOfYear = PlayerPrefs.GetInt("DayOfYear");
                // Weekly reset happens when seven or more days of the year have passed, or when
                // the difference is negative because the year wrapped. For example, last 360 and
                // now 3 gives -357 and resets; last 10 and now 16 gives 6 and refreshes only the
                // days.
                if (((dayOfYear - lastDayOfYear) >= 7) || ((dayOfYear - lastDayOfYear) < 0))
                {
                    PlayerPrefs.SetInt("DayOfYear", dayOfYear);
                    this.Refresh(true);
                }
                else
                {
                    this.Refresh(false);
                }
            }
            else
            {
                // With no stored day, the first refresh counts as weekly.
                PlayerPrefs.SetInt("DayOfYear", dayOfYear);
                this.Refresh(true);
            }
        }
    }

    /// <summary>
    /// Shows the popup for the first day slot tracking the type, else the first week slot, and
    /// returns whether one was found. The target is LevelData at the slot's array index, and week
    /// targets are multiplied by 7. The values 1142 and 1143 are passed as the popup's skin id.
    /// </summary>
    public bool ShowChange(string _missionType)
    {
        if (MissionMonthDayShow.Instance == null)
        {
            return false;
        }
        for (int i = 0; i < this.missionDays.Length; i++)
        {
            if (this.missionDays[i].missionType == _missionType)
            {
                int dataByType = this.GetDataByType(_missionType);
                int baseline = PlayerPrefs.GetInt(_missionType + "_0", 0);
                int progress = dataByType - baseline;
                Debuger.Log(this.MissionAll[_missionType].Description);
                Debuger.Log(this.MissionAll[_missionType].Type);
                Debuger.Log(progress + "     " + this.MissionAll[_missionType].LevelData[i]);
                MissionMonthDayShow.Instance.Show(this.MissionAll[_missionType].Description, (float) progress, (float) this.MissionAll[_missionType].LevelData[i], 1142, i);
                return true;
            }
        }
        for (int j = 0; j < this.missionWeeks.Length; j++)
        {
            if (this.missionWeeks[j].missionType == _missionType)
            {
                int count = this.GetDataByType(_missionType);
                int baseline = PlayerPrefs.GetInt(_missionType + "_0", 0);
                int progress = count - baseline;
                MissionMonthDayShow.Instance.Show(this.MissionAll[_missionType].Description, (float) progress, (float) (this.MissionAll[_missionType].LevelData[j] * 7), 1143, j);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Updates the static balance, its counter text and the saved value together; AddSun below does
    /// the same for suns.
    /// </summary>
    public void AddStar(int num)
    {
        MyStarNum += num;
        this.starNumText.Number = MyStarNum;
        PlayerPrefs.SetInt("MyStarNum", MyStarNum);
    }

    public void AddSun(int num)
    {
        MySunNum += num;
        this.sunNumText.Number = MySunNum;
        PlayerPrefs.SetInt("MySunNum", MySunNum);
    }

    /// <summary>
    /// On a weekly reset the saved counters are zeroed. In every case each type's baseline is set
    /// from the static counters, which Init loaded before this runs.
    /// </summary>
    private void ResetData(bool HaveWeek)
    {
        if (HaveWeek)
        {
            PlayerPrefs.SetInt("GetScores", 0);
            PlayerPrefs.SetInt("Sprint_Time", 0);
            PlayerPrefs.SetInt("Snowball_Time", 0);
            PlayerPrefs.SetInt("Car_Time", 0);
            PlayerPrefs.SetInt("Leopard_Time", 0);
            PlayerPrefs.SetInt("Risk_Count", 0);
            PlayerPrefs.SetInt("GoldWorld_Count", 0);
            PlayerPrefs.SetInt("Fruit_Count", 0);
        }
        PlayerPrefs.SetInt("GetScores_0", GetScores);
        PlayerPrefs.SetInt("Sprint_Time_0", (int) Sprint_Time);
        PlayerPrefs.SetInt("Snowball_Time_0", (int) Snowball_Time);
        PlayerPrefs.SetInt("Car_Time_0", (int) Car_Time);
        PlayerPrefs.SetInt("Leopard_Time_0", Leopard_Time);
        PlayerPrefs.SetInt("Risk_Count_0", Risk_Count);
        PlayerPrefs.SetInt("GoldWorld_Count_0", (int) GoldWorld_Count);
        PlayerPrefs.SetInt("Fruit_Count_0", Fruit_Count);
    }

    /// <summary>
    /// Shuffles the types and gives day slot i the i-th type, clearing its claimed flag. The week
    /// slots get a second shuffle and new types only when HaveWeek is set.
    /// </summary>
    private void Refresh(bool HaveWeek = false)
    {
        this.ResetData(HaveWeek);
        this.MissionRank();
        for (int i = 0; i < this.missionDays.Length; i++)
        {
            PlayerPrefs.DeleteKey(this.missionDays[i].transform.name + "receive");
            this.missionDays[i].Refresh(this.missionType[i]);
        }
        if (HaveWeek)
        {
            this.MissionRank();
            for (int j = 0; j < this.missionWeeks.Length; j++)
            {
                PlayerPrefs.DeleteKey(this.missionWeeks[j].transform.name + "receive");
                this.missionWeeks[j].Refresh(this.missionType[j]);
            }
        }
    }

    /// <summary>
    /// Writes every counter, with floats truncated to int, and both balances.
    /// </summary>
    public static void SaveData()
    {
        PlayerPrefs.SetInt("GetScores", GetScores);
        PlayerPrefs.SetInt("Sprint_Time", (int) Sprint_Time);
        PlayerPrefs.SetInt("Snowball_Time", (int) Snowball_Time);
        PlayerPrefs.SetInt("Car_Time", (int) Car_Time);
        PlayerPrefs.SetInt("Leopard_Time", Leopard_Time);
        PlayerPrefs.SetInt("Risk_Count", Risk_Count);
        PlayerPrefs.SetInt("GoldWorld_Count", (int) GoldWorld_Count);
        PlayerPrefs.SetInt("Fruit_Count", Fruit_Count);
        PlayerPrefs.SetInt("MyStarNum", MyStarNum);
        PlayerPrefs.SetInt("MySunNum", MySunNum);
    }

    /// <summary>
    /// Redraws every slot once, after Awake has loaded the counters and possibly reassigned types.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < this.missionDays.Length; i++)
        {
            this.missionDays[i].Init();
        }
        for (int j = 0; j < this.missionWeeks.Length; j++)
        {
            this.missionWeeks[j].Init();
        }
    }

    private void OnReleaseDuiHuan()
    {
    }

    /// <summary>
    /// Must run only once, because Dictionary.Add throws on a repeated key. Loads the catalog,
    /// skins, counters and balances, then picks the role offers.
    /// </summary>
    private void Init()
    {
        this.MissionAll.Add("GetScores", new MissionMonthDayData("GetScores", "获得{0}分数", new int[] { 30000, 60000, 90000, 120000 }));
        this.MissionAll.Add("Sprint_Time", new MissionMonthDayData("Sprint_Time", "冲刺{0}时间(s)", new int[] { 10, 20, 30, 40 }));
        this.MissionAll.Add("Snowball_Time", new MissionMonthDayData("Snowball_Time", "变身雪球{0}时间(s)", new int[] { 10, 20, 30, 40 }));
        this.MissionAll.Add("Car_Time", new MissionMonthDayData("Car_Time", "骑乘滑雪车{0}时间(s)", new int[] { 10, 20, 30, 40 }));
        this.MissionAll.Add("Leopard_Time", new MissionMonthDayData("Leopard_Time", "撞击{0}个海豹", new int[] { 10, 20, 30, 40 }));
        this.MissionAll.Add("Risk_Count", new MissionMonthDayData("Risk_Count", "完成{0}次有惊无险", new int[] { 20, 40, 60, 80 }));
        this.MissionAll.Add("GoldWorld_Count", new MissionMonthDayData("GoldWorld_Count", "进入金币世界{0}时间(s)", new int[] { 10, 20, 30, 40 }));
        this.MissionAll.Add("Fruit_Count", new MissionMonthDayData("Fruit_Count", "获得{0}个水果", new int[] { 10, 20, 30, 40 }));
        Debug.Log("字典初始化完毕");
        this.Skins.Add(15, 377);
        this.Skins.Add(8, 361);
        this.Skins.Add(26, 363);
        this.Skins.Add(22, 372);
        this.Skins.Add(10, 370);
        this.Skins.Add(19, 362);
        this.Skins.Add(18, 375);
        this.Skins.Add(4505, 427);
        // Counters come from the same keys SaveData writes and default to 0.
        GetScores = PlayerPrefs.GetInt("GetScores", 0);
        Sprint_Time = PlayerPrefs.GetInt("Sprint_Time", 0);
        Snowball_Time = PlayerPrefs.GetInt("Snowball_Time", 0);
        Car_Time = PlayerPrefs.GetInt("Car_Time", 0);
        Leopard_Time = PlayerPrefs.GetInt("Leopard_Time", 0);
        Risk_Count = PlayerPrefs.GetInt("Risk_Count", 0);
        GoldWorld_Count = PlayerPrefs.GetInt("GoldWorld_Count", 0);
        Fruit_Count = PlayerPrefs.GetInt("Fruit_Count", 0);
        this.StarRoleID = PlayerPrefs.GetInt("StarRoleID", -1);
        this.SunRoleID = PlayerPrefs.GetInt("SunRoleID", -1);
        MyStarNum = PlayerPrefs.GetInt("MyStarNum", 0);
        MySunNum = PlayerPrefs.GetInt("MySunNum", 0);
        this.starNumText.Number = MyStarNum;
        this.sunNumText.Number = MySunNum;
        // A new star role is drawn when none is stored or the stored one is already owned. Owned
        // candidates are removed and redrawn until an unowned one appears or the list empties; if
        // it empties, StarRoleID keeps its earlier value.
        if ((this.StarRoleID == -1) || MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(this.StarRoleID).Purchased)
        {
            int index = UnityEngine.Random.Range(0, this.StarRoles.Count);
            for (; (this.StarRoles.Count > 0) && MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(this.StarRoles[index]).Purchased; index = UnityEngine.Random.Range(0, this.StarRoles.Count))
            {
                this.StarRoles.RemoveAt(index);
            }
            if (this.StarRoles.Count > 0)
            {
                this.StarRoleID = this.StarRoles[index];
            }
        }
        if ((this.SunRoleID == -1) || MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(this.SunRoleID).Purchased)
        {
            int index = UnityEngine.Random.Range(0, this.SunRoles.Count);
            for (; (this.SunRoles.Count > 0) && MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(this.SunRoles[index]).Purchased; index = UnityEngine.Random.Range(0, this.SunRoles.Count))
            {
                this.SunRoles.RemoveAt(index);
            }
            if (this.SunRoles.Count > 0)
            {
                this.SunRoleID = this.SunRoles[index];
            }
        }
        // Only a chosen role is persisted and drawn; the object size is zeroed before the mesh is
        // rebuilt with the new skin.
        if (this.StarRoleID != -1)
        {
            PlayerPrefs.SetInt("StarRoleID", this.StarRoleID);
            this.starRole.RefreshMaterial((GUI3DSkinType)this.Skins[this.StarRoleID], true);
            this.starRole.ObjectSize = Vector2.zero;
            this.starRole.CreateMesh(true);
        }
        if (this.SunRoleID != -1)
        {
            PlayerPrefs.SetInt("SunRoleID", this.SunRoleID);
            this.sunRole.RefreshMaterial((GUI3DSkinType)this.Skins[this.SunRoleID], true);
            this.sunRole.ObjectSize = Vector2.zero;
            this.sunRole.CreateMesh(true);
        }
    }

    private void Update()
    {
        // Pressing L adds two to the avatar's collected lives and one life to its inventory.
        // Pressing O in the "Versus" level clears the finished flag and restarts race time, the
        // avatar and the ghosts.
        if (Input.GetKeyDown(KeyCode.L))
        {
            CharHelper.GetAvatar().flags.collectedLifes++;
            CharHelper.GetAvatar().flags.collectedLifes++;
            CharHelper.GetAvatar().inventory.AddLife();
        }
        if (Input.GetKeyDown(KeyCode.O) && Application.loadedLevelName.Equals("Versus"))
        {
            Debug.Log("竞赛恢复——————————————————————————");
            MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusFinished = false;
            GameLogic.ResumeRaceTime();
            CharHelper.GetAvatar().StartRace();
            MonoBehaviorSingleton<GhostManager>.Instance.StartRace();
        }
        // When isDelay is set and 0.5 s of real time has passed since realTime, the pending
        // callback is fired once with Yes. Clearing the event afterwards stops it from firing
        // again.
        if (this.isDelay && ((Time.realtimeSinceStartup - this.realTime) >= 0.5f))
        {
            this.isDelay = false;
            Debug.Log("延迟生效");
            if (this.CallBackEvent != null)
            {
                this.CallBackEvent(GUI3DPopupManager.PopupResult.Yes);
                this.CallBackEvent = null;
            }
        }
    }

    /// <summary>
    /// Returns the counter for a type key; unknown keys, including "no", are logged and return -1.
    /// </summary>
    public int GetDataByType(string type)
    {
        switch (type)
        {
            case "GetScores":
                return GetScores;

            case "Sprint_Time":
                return (int) Sprint_Time;

            case "Snowball_Time":
                return (int) Snowball_Time;

            case "Car_Time":
                return (int) Car_Time;

            case "Leopard_Time":
                return Leopard_Time;

            case "Risk_Count":
                return Risk_Count;

            case "GoldWorld_Count":
                return (int) GoldWorld_Count;

            case "Fruit_Count":
                return Fruit_Count;

            default:
                Debug.Log(type + " 类型 数据不存在");
                return -1;
        }
    }

    /// <summary>
    /// Shuffles missionType in place by swapping each index with a random one. The order is kept
    /// between calls, so each call starts from the previous shuffle.
    /// </summary>
    private void MissionRank()
    {
        int length = this.missionType.Length;
        for (int i = 0; i < length; i++)
        {
            int index = UnityEngine.Random.Range(0, length);
            string str = this.missionType[i];
            this.missionType[i] = this.missionType[index];
            this.missionType[index] = str;
        }
    }

    public void Add()
    {
    }
}
