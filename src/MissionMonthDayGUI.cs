/*
 * Drives one mission slot of the panel: the mission type it tracks, its progress bar and text, and
 * the button that claims its reward. The slot's type is saved under its GameObject name plus
 * "_missionType", and a claimed reward under its name plus "receive". Progress is the manager's
 * running counter for the type minus a baseline stored under the type plus "_0", measured against
 * LevelData[level] times DayMonthMultiple. MissionMonthDayManager assigns types through Refresh
 * and asks CheckComplete for pending rewards; releasing the claim button sends stars or suns back
 * to the manager.
 */
using System;
using UnityEngine;

public class MissionMonthDayGUI : MonoBehaviour
{
    /// <summary>
    /// Indexes the mission's LevelData targets and also sets the reward, which is level + 1 stars
    /// or suns.
    /// </summary>
    public int level;
    public string missionType;
    public GUI3DText missionDescriptionText;
    public GUI3DText progressText;
    public GUI3DProgressBar progressBar;
    public GUI3DButton missionCompleteIcon;
    public GUI3DObject missionCompleteText;
    public GUI3DObject missionStar;
    public GUI3DTransition missionCompleteIconTransition;
    public GUI3DObject taggedMissionIcon;
    protected Mission currentMission;
    private int lastProgress;
    private int lastDifficulty;
    private int lastIteration;
    private int currentNum;
    private int stageNum;
    private MissionMonthDayData currentMissionMonthDay;
    public MissionMonthDayManager mManager;
    /// <summary>
    /// Set to false once the reward is claimed; the manager's RefreshCost keeps the types of such
    /// slots.
    /// </summary>
    public bool CanRefresh = true;
    /// <summary>
    /// Scales the target; for example, a target of 10 with a multiple of 7 needs 70.
    /// </summary>
    public float DayMonthMultiple = 1f;

    private void Awake()
    {
    }

    public void Refresh(string type)
    {
        // Saving the type and deleting the receive flag make the slot a fresh, unclaimed mission
        // before Init redraws it.
        this.missionType = type;
        PlayerPrefs.SetString(base.name + "_missionType", this.missionType);
        PlayerPrefs.DeleteKey(base.name + "receive");
        this.Init();
    }

    public void RefreshCost()
    {
    }

    public bool CheckComplete()
    {
        this.Init();
        // Fallback for when Init found no stored type. It reloads the type with a default of "no",
        // which marks an empty slot that never completes.
        if (((this.missionType == null) || (this.missionType == string.Empty)) || (this.missionType == "no"))
        {
            this.missionType = PlayerPrefs.GetString(base.name + "_missionType", "no");
            this.currentNum = this.mManager.GetDataByType(this.missionType);
            this.stageNum = PlayerPrefs.GetInt(this.missionType + "_0", 0);
            this.currentMissionMonthDay = this.mManager.MissionAll[this.missionType];
        }
        if (this.missionType == "no")
        {
            return false;
        }
        int x = this.currentNum - this.stageNum;
        Debug.Log(string.Concat(this.currentNum, "  ", this.stageNum));
        Debug.Log(this.currentMissionMonthDay.LevelData[this.level]);
        // Percent complete, truncated to int. For example, counter 25, baseline 15 and a target of
        // 10×1 give 100, which is claimable if no receive flag exists.
        int num = (int) ((100 * x) / (this.currentMissionMonthDay.LevelData[this.level] * this.DayMonthMultiple));
        if ((num >= 100) && !PlayerPrefs.HasKey(base.name + "receive"))
        {
            return true;
        }
        return false;
    }

    public void Init()
    {
        if (this.mManager == null)
        {
            this.mManager = MissionMonthDayManager.Instance;
        }
        if (this.mManager != null)
        {
            if (PlayerPrefs.HasKey(base.name + "_missionType"))
            {
                this.missionType = PlayerPrefs.GetString(base.name + "_missionType", "no");
                this.currentNum = this.mManager.GetDataByType(this.missionType);
                this.stageNum = PlayerPrefs.GetInt(this.missionType + "_0", 0);
                // A type missing from MissionAll, such as "no", throws on lookup; the catch
                // returns and leaves the display as it was.
                try
                {
                    this.currentMissionMonthDay = this.mManager.MissionAll[this.missionType];
                }
                catch
                {
                    return;
                }
                int x = this.currentNum - this.stageNum;
                // 100 * x is an integer, but dividing by the float target gives a fractional
                // result. For example, x = 25 against a target of 40 gives 62.5, which is rounded
                // up to 63 and then clamped to 0..100.
                float f = (100 * x) / (this.currentMissionMonthDay.LevelData[this.level] * this.DayMonthMultiple);
                f = Mathf.CeilToInt(f);
                f = Mathf.Clamp(f, 0f, 100f);
                this.missionDescriptionText.Text = string.Format(this.currentMissionMonthDay.Description, this.currentMissionMonthDay.LevelData[this.level] * this.DayMonthMultiple);
                // The displayed count is clamped to 0..target, so overshoot or a counter below its
                // baseline never shows outside the bar's range.
                x = Mathf.Clamp(x, 0, this.currentMissionMonthDay.LevelData[this.level] * (int) this.DayMonthMultiple);
                this.progressText.Text = x + "/" + (this.currentMissionMonthDay.LevelData[this.level] * this.DayMonthMultiple);
                this.progressBar.Progress = (int) f;
                // The claim button is active only at 100% with no receive flag; otherwise its
                // label is drawn at half alpha.
                if ((f < 100f) || PlayerPrefs.HasKey(base.name + "receive"))
                {
                    this.missionCompleteText.color.a = 0.5f;
                    this.missionCompleteText.RefreshMaterial((GUI3DSkinType) 1145, true);
                    this.missionCompleteIcon.enabled = false;
                }
                else
                {
                    this.missionCompleteText.color.a = 1f;
                    this.missionCompleteText.RefreshMaterial((GUI3DSkinType) 1145, true);
                    this.missionCompleteIcon.enabled = true;
                }
            }
            if (PlayerPrefs.HasKey(base.name + "receive"))
            {
                this.CanRefresh = false;
            }
        }
    }

    private void OnDisable()
    {
        this.missionCompleteIcon.ReleaseEvent -= new GUI3DInteractiveObject.OnReleaseEvent(this.OnRelease);
    }

    private void OnEnable()
    {
        this.missionCompleteIcon.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(this.OnRelease);
        this.Init();
    }

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        Debug.Log("点击任务:" + base.name);
        if (!PlayerPrefs.HasKey(base.name + "receive"))
        {
            Debug.Log("兑换成功" + base.transform.parent.name);
            PlayerPrefs.SetInt(base.name + "receive", 1);
            // Moving the baseline to the current counter restarts this type's progress at zero.
            // The key uses the type alone, so day and month slots holding the same type share one
            // baseline.
            PlayerPrefs.SetInt(this.missionType + "_0", this.currentNum);
            this.CanRefresh = false;
            // The reward kind comes from the parent object's name; under any other parent the
            // claim flag is set but nothing is awarded.
            if (base.transform.parent.name == "_Day")
            {
                this.mManager.AddStar(this.level + 1);
                this.Init();
            }
            else if (base.transform.parent.name == "_Month")
            {
                this.mManager.AddSun(this.level + 1);
                this.Init();
            }
        }
        else
        {
            Debug.Log("已领取");
        }
    }

    private void Start()
    {
    }
}
