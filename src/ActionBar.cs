/*
 * Counts a numeric text and a progress bar on the same object up to a final score or coin total in
 * stages, with a pause between stages. OnEnable picks the total and calls StartBarAction, which
 * uses SetActionBar to build the end value of each stage in allValue. Update then alternates
 * between two steps: UpdateAction lerps one stage, and a pause counter calls StartNextProgress to
 * begin the next stage from where the last one ended. When the last stage ends, a Score bar stops
 * its looping sound and fires Fnish.
 */
using UnityEngine;

public class ActionBar : MonoBehaviour {
    public ActionBarType type;
    public GUI3DText showNumText;
    public GUI3DText showAdditionText;
    GUI3DProgressBar progressBar;
    bool startAction;
    float startTime;
    float fromValue;
    float targetValue;
    /// <summary>
    /// End value of each stage, in order; for Score and Coin bars the last entry equals the target,
    /// while for none every entry stays 0.
    /// </summary>
    float[] allValue;

    bool Vip;
    float persistTime;  //每段持续时间
    int stageNum=1;
    bool nextStage;
    float nextTime;
    float pauseTime;
    float deltaTime=0;
    

    public delegate void FnishAction();
    public FnishAction Fnish;

    public enum ActionBarType
    {
        none = 0,
        Score = 1,
        Coin = 2
    }

    void Awake() {
        progressBar = GetComponent<GUI3DProgressBar>();
    }
    void OnEnable()
    {
        if (type == ActionBarType.Score)
        {
            MonoBehaviorSingleton<VersusManager>.Instance.ScoreAdditonCalculate();
            // Waits 0.5 seconds between stages and gives each stage 1.5 seconds; the addition is
            // calculated first because SetActionBar divides by it.
            StartBarAction(CharHelper.GetAvatar().flags.score, 0.5f,1.5f);
            if (showAdditionText)
            {
                // Shows the addition as a percent above one, e.g. a scoreAddition of 1.5 yields
                // 50%.
                showAdditionText.Text = "分数加成" + (MonoBehaviorSingleton<VersusManager>.Instance.scoreAddition - 1) * 100 + "%";
            }
            MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_ChangeCoin);
        }
        else if (type == ActionBarType.Coin)
        {
            MonoBehaviorSingleton<VersusManager>.Instance.CoinAdditionCalculate();
            StartBarAction(CharHelper.GetAvatar().flags.collectedCoins, 0.5f,1.5f);
            if (showAdditionText)
            {
                showAdditionText.Text = "金币加成" + (MonoBehaviorSingleton<VersusManager>.Instance.coinsAddition - 1) * 100 + "%";
            }
        }
    }
    void Update() {
        if (startAction)
        {
            UpdateAction();
        }
        // UpdateAction sets nextStage after a stage that is not the last; the next stage starts
        // once nextTime passes pauseTime.
        if (nextStage) {
            nextTime += Time.deltaTime;
            if (nextTime > pauseTime)
            {
                StartNextProgress();
            }
        }
    }

    void StartNextProgress() {
        nextTime = 0;
        nextStage = false;
        startAction = true;
        deltaTime = 0;
        // stageNum was already advanced by UpdateAction, so stageNum-1 is the stage just finished
        // and the number resumes from its end.
        if (stageNum - 1 < allValue.Length)
        {
            fromValue = allValue[stageNum-1];
        }
    }

    public void StartBarActionFromPause(float fromNum, float targetNum, float _nextTime) {
        SetActionBar(fromNum, targetNum, _nextTime);
    }

    /// <summary>
    /// persistTime keeps whatever the last three-argument call set; at its default of zero each
    /// stage jumps straight to its end on its first frame.
    /// </summary>
    public void StartBarAction(float targetNum,float _nextTime) {
        SetActionBar(0,targetNum,_nextTime);
    }
    public void StartBarAction(float targetNum, float _nextTime, float persistTime)
    {
        Debug.Log(type + "目标值：" + targetNum);
        this.persistTime = persistTime;
        SetActionBar(0, targetNum, _nextTime);
    }

    void SetActionBar(float fromNum, float targetNum,float _nextTime)
    {
        stageNum = 0;
        startAction = true;
        startTime = Time.time;
        deltaTime = 0;
        fromValue = fromNum;
        targetValue = targetNum;
        pauseTime = _nextTime;   
        if (Vip)
        {
            allValue = new float[3];
            if (type == ActionBarType.Score)
            {
                // VIP runs three stages; e.g. target 1200 with an addition of 1.5 gives 1200/3/2.5
                // = 160, then 400, then 1200.
                allValue[0] = targetNum / 3/(MonoBehaviorSingleton<VersusManager>.Instance.scoreAddition + 1);
                allValue[1] = targetNum / 3;
                allValue[2] = targetNum;
            }
            else if (type ==ActionBarType.Coin)
            {
                allValue[0] = targetNum / 3 / (MonoBehaviorSingleton<VersusManager>.Instance.coinsAddition + 1);
                allValue[1] = targetNum / 3;
                allValue[2] = targetNum;
            }
        }
        else
        {
            allValue = new float[2];
            if (type == ActionBarType.Score)
            {
                // Two stages: first the value before the addition, then the full target; e.g. 1200
                // with an addition of 1.5 counts to 800, pauses, then counts to 1200.
                allValue[0] = targetNum / MonoBehaviorSingleton<VersusManager>.Instance.scoreAddition;
                allValue[1] = targetNum;
                Debug.Log(MonoBehaviorSingleton<VersusManager>.Instance.scoreAddition + " " + type + "目标值：" + allValue[0] + ":" + allValue[1]);
            }
            else if (type == ActionBarType.Coin)
            {
                allValue[0] = targetNum / MonoBehaviorSingleton<VersusManager>.Instance.coinsAddition;
                allValue[1] = targetNum;
                Debug.Log(MonoBehaviorSingleton<VersusManager>.Instance.coinsAddition + " " + type + "目标值：" + allValue[0] + ":" + allValue[1]);
            }
        }
    }


    void UpdateAction() {
        deltaTime += Time.deltaTime;
        // Mathf.Lerp clamps its fraction to 0..1, so once deltaTime passes persistTime the value
        // rests on the stage's end.
        float value = Mathf.Lerp(fromValue, allValue[stageNum], deltaTime/persistTime);
        showNumText.Text = ((int)value).ToString();
        // Progress is a whole percent of the final target, e.g. 800 of 1200 gives 66.
        progressBar.Progress =(int)((value/ targetValue)*100);
        if (deltaTime >= persistTime)
        {
            stageNum++;
            startAction = false;

            if (stageNum < allValue.Length)
            {
                Debug.Log(type + "Bar 动画   暂停" + allValue[stageNum]);
                nextTime = 0;
                nextStage = true;
            }
            else
            {
                Debug.Log("Bar 动画   完成");
                if (type == ActionBarType.Score)
                {
                    MonoBehaviorSingleton<SoundManager>.Instance.StopGui<SndIdInGame>(SndIdInGame.SND_ChangeCoin);
                    if (Fnish != null)
                    {
                        Fnish();
                    }
                }

            }
        }
    }

    /// <summary>
    /// Stops the sound that OnEnable started for a Score bar if the object is hidden before the run
    /// finishes.
    /// </summary>
    void OnDisable() {
        if (type == ActionBarType.Score)
        {
            MonoBehaviorSingleton<SoundManager>.Instance.StopGui<SndIdInGame>(SndIdInGame.SND_ChangeCoin);
        }
    }
}
