/*
 * Shows a versus race's three star goals: each frame it reads VersusManager's PauseData, writes
 * each goal's text, counter and progress bar, and awards stars in order. A goal other than race
 * time that reaches 100% starts a star flying along path to that goal's slot, and FinishAtar
 * lights the icon on arrival; race-time goals light their icon directly. finishStarNum counts the
 * stars awarded and gates which goal may fly next, while startAction lets only one flight run at a
 * time. SetStarState resets this state or, after a resurrection, rebuilds it; flights start only
 * once startRace is true.
 */
using UnityEngine;

public class VersusMissionTarget : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken instance.
    /// </summary>
    public static VersusMissionTarget Instance;
    public GUI3DText mission1;
    public GUI3DText text_Bar1;
    public GUI3DProgressBar bar1;

    public GUI3DText mission2;
    public GUI3DText text_Bar2;
    public GUI3DProgressBar bar2;

    public GUI3DText mission3;
    public GUI3DText text_Bar3;
    public GUI3DProgressBar bar3;

    // the point will follow on the path
    public Transform StarTarget;

    //star follew with path
    private Vector3[] path = new Vector3[]
    {
         new Vector3(450.0f,-250.0f,-5.0f),
         new Vector3(450.0f,100.0f,-5.0f),
        new Vector3(-50.0f,-65.0f,-5.0f),
        
    };

    // when time is a half and the rest is a half too, then will change speeds.
    public AnimationCurve curve = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(0.9f, 0.5f), new Keyframe(1.2f, 0.5f), new Keyframe(2.0f, 1.0f));

    /// <summary>
    /// Gate for star flights: StartAtar returns at once while this is false, and in this class only
    /// SetStarState with isResurrect sets it to true.
    /// </summary>
    public bool startRace;

    /// <summary>
    /// Time of the last OnEnable; Update waits 0.5 seconds after it unless a star is already
    /// counted.
    /// </summary>
    private float timeTemp;

    public GUI3DObject[] stars;

    public GameObject effects;

    /// <summary>
    /// Curve time of the current flight; it is reset at each start and finish.
    /// </summary>
    float timer;
    /// <summary>
    /// Multiplier on each goal's raw data before the percentage; Update resets it to 1 on every
    /// frame it runs past the delay.
    /// </summary>
    float addtion;

    /// <summary>
    /// Stars awarded so far, 0 to 3; goal n may start a flight only when this equals n - 1, and it
    /// drops back when a goal's progress falls below 100.
    /// </summary>
    int finishStarNum;

    /// <summary>
    /// True while a star is flying, so no second flight starts from Update until FinishAtar.
    /// </summary>
    bool startAction;

    /// <summary>
    /// Effect instance shared by the hold point of the flight and the arrival; UpdateAtar and
    /// HideEffects destroy it.
    /// </summary>
    GameObject clone;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        effects.SetActive(false);
        StarTarget.gameObject.SetActive(false);

        VersusEndData tempData = MonoBehaviorSingleton<VersusManager>.Instance.PauseData();

        // A race-time goal turns its bar 180 degrees about z, raises it 2 units and swaps its icon
        // to norm_xuanguan_fuzhong5; other goals reset the bar to upright.
        if (tempData.OneStarId == DataIds.TotalRaceTime)
        {
            bar1.transform.localEulerAngles = new Vector3(0, 0, 180);
            bar1.transform.localPosition = new Vector3(0, 2f, -1);
            stars[0].RefreshMaterial(GUI3DSkinType.norm_xuanguan_fuzhong5);
        }
        else
        {
            bar1.transform.localEulerAngles = new Vector3(0, 0, 0);
            bar1.transform.localPosition = new Vector3(0, 0f, -1);
        }

        if (tempData.OneStarId == DataIds.None)
        {
            addtion = MonoBehaviorSingleton<VersusManager>.Instance.scoreAddition;
        }
        else if (tempData.OneStarId == DataIds.GetCoins)
        {
            addtion = MonoBehaviorSingleton<VersusManager>.Instance.coinsAddition;
        }
        else {
            addtion = 1.0f;
        }


        if (tempData.TwoStarId == DataIds.TotalRaceTime)
        {
            bar2.transform.localEulerAngles = new Vector3(0, 0, 180);
            bar2.transform.localPosition = new Vector3(0, 2f, -1);
            stars[1].RefreshMaterial(GUI3DSkinType.norm_xuanguan_fuzhong5);
        }
        else
        {
            bar2.transform.localEulerAngles = new Vector3(0, 0, 0);
            bar2.transform.localPosition = new Vector3(0, 0f, -1);
        }
        if (tempData.TwoStarId == DataIds.None)
        {
            addtion = MonoBehaviorSingleton<VersusManager>.Instance.scoreAddition;
        }
        else if (tempData.TwoStarId == DataIds.GetCoins)
        {
            addtion = MonoBehaviorSingleton<VersusManager>.Instance.coinsAddition;
        }
        else
        {
            addtion = 1.0f;
        }

        if (tempData.ThreeStarId == DataIds.TotalRaceTime)
        {
            bar3.transform.localEulerAngles = new Vector3(0, 0, 180);
            bar3.transform.localPosition = new Vector3(0, 2f, -1);
            stars[2].RefreshMaterial(GUI3DSkinType.norm_xuanguan_fuzhong5);
        }
        else
        {
            bar3.transform.localEulerAngles = new Vector3(0, 0, 0);
            bar3.transform.localPosition = new Vector3(0, 0f, -1);
        }
        if (tempData.ThreeStarId == DataIds.None)
        {
            addtion = MonoBehaviorSingleton<VersusManager>.Instance.ScoreAdditonCalculate();
        }
        else if (tempData.ThreeStarId == DataIds.GetCoins)
        {
            addtion = MonoBehaviorSingleton<VersusManager>.Instance.CoinAdditionCalculate();
        }
        else
        {
            addtion = 1.0f;
        }
    }


    /// <summary>
    /// Clears finishStarNum, startRace and startAction and hides the flying star; with showStar
    /// false all three icons are emptied, and with isResurrect the icons are rebuilt from PauseData
    /// without a flight.
    /// </summary>
    public void SetStarState(bool showStar,bool isResurrect = false)
    {
        finishStarNum = 0;
        startRace = false;
        startAction = false;
        StarTarget.gameObject.SetActive(false);
        Debug.Log("·························设置星级");

        if (!showStar)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].RefreshMaterial(GUI3DSkinType.starNull);
            }
        }
        if (isResurrect) {
            startRace = true;
            VersusEndData tempData = MonoBehaviorSingleton<VersusManager>.Instance.PauseData();

            // Same rule as Update: data over target for most goals, target over data for race
            // time; e.g. target 60 and time 50 gives 120, clamped to 100, which counts as met.
            int count = Mathf.Clamp((int)((tempData.OneStarData * addtion) / tempData.OneStarTargetData * 100), 0, 100);
            if (tempData.OneStarId == DataIds.TotalRaceTime)
            {
                count = Mathf.Clamp((int)(tempData.OneStarTargetData / (tempData.OneStarData * addtion) * 100), 0, 100);
            }

            // finishStarNum takes the goal's number rather than being incremented, so if goals 1
            // and 3 are met it ends at 3.
            if (count == 100)
            {
                finishStarNum = 1;
                stars[0].RefreshMaterial(GUI3DSkinType.star);
            }
            else
            {
                stars[0].RefreshMaterial(GUI3DSkinType.starNull);
            }

            count = Mathf.Clamp((int)((tempData.TwoStarData * addtion) / tempData.TwoStarTargetData * 100), 0, 100);
            if (tempData.TwoStarId == DataIds.TotalRaceTime)
            {
                count = Mathf.Clamp((int)(tempData.TwoStarTargetData / (tempData.TwoStarData * addtion) * 100), 0, 100);
            }

            if (count == 100)
            {
                finishStarNum = 2;
                stars[1].RefreshMaterial(GUI3DSkinType.star);
            }
            else
            {
                stars[1].RefreshMaterial(GUI3DSkinType.starNull);
            }

            count = Mathf.Clamp((int)((tempData.ThreeStarData * addtion) / tempData.ThreeStarTargetData * 100), 0, 100);
            if (tempData.ThreeStarId == DataIds.TotalRaceTime)
            {
                count = Mathf.Clamp((int)(tempData.ThreeStarTargetData / (tempData.ThreeStarData * addtion) * 100), 0, 100);
            }

            if (count == 100)
            {
                finishStarNum = 3;
                stars[2].RefreshMaterial(GUI3DSkinType.star);
            }
            else
            {
                stars[2].RefreshMaterial(GUI3DSkinType.starNull);
            }
        }
    }

    void Update()
    {
        // Skips the first 0.5 seconds after enabling, unless a star is already counted.
        if (finishStarNum == 0 && Time.time - timeTemp < 0.5f)
        {
            return;
        }
        VersusEndData tempData = MonoBehaviorSingleton<VersusManager>.Instance.PauseData();

        addtion = 1.0f;


        // The middle mouse button restarts the flight, which still needs startRace.
        if (Input.GetMouseButtonDown(2))
        {
            StartAtar();
            Debug.Log("重新开始星级动画");
        }

        if (startAction)
        {
            UpdateAtar();
        }

		mission1.Text = string.Format(SelectLevelManager.TransformType(tempData.OneStarId), tempData.OneStarTargetData);
			
        float count = tempData.OneStarData * addtion;
        float tempTotal = tempData.OneStarTargetData;
        // Progress in whole percent, clamped to 0..100; for race time the ratio is inverted so a
        // shorter time scores higher, e.g. target 60 and time 75 gives 80.
        int tempCount = Mathf.Clamp((int)((float)count / (float)tempTotal * 100), 0, 100);

        if (tempData.OneStarId == DataIds.TotalRaceTime)
        {
            tempCount = Mathf.Clamp((int)((float)tempTotal / (float)count * 100), 0, 100);
        }
        // Any nonzero count shows at least 1%: 3 of 500 truncates to 0 and is raised to 1.
        if (tempCount == 0 && count > 0)
        {
            tempCount = 1;
        }
        bar1.Progress = tempCount;
        if (tempCount == 100)
        {
            if (tempData.OneStarId != DataIds.TotalRaceTime)
            {
                // Only goal one can fly while no star is counted and none is flying; setting
                // path's end x moves the landing point to this star's slot.
                if (finishStarNum == 0 && !startAction)
                {
                    path[2].x = -50;
                    StartAtar();
                }
            }
            else
            { 
                // Race-time goals light the icon directly and count the star without a flight.
                stars[0].RefreshMaterial(GUI3DSkinType.star);
                if (finishStarNum == 0 && !startAction)
                {
                    finishStarNum = 1;
                }
            }
        }
        else
        {
            stars[0].RefreshMaterial(GUI3DSkinType.starNull);
            // Falling below 100 takes back this star, and with it the count of any later star.
            if (finishStarNum > 0)
            {
                finishStarNum = 0;
            }
        }
        text_Bar1.Text = (int)count + " / " + tempTotal;

		mission2.Text = string.Format(SelectLevelManager.TransformType(tempData.TwoStarId), tempData.TwoStarTargetData);

        count = tempData.TwoStarData * addtion;
        tempTotal = tempData.TwoStarTargetData;
        tempCount = Mathf.Clamp((int)((float)count / (float)tempTotal * 100), 0, 100);
        if (tempData.TwoStarId == DataIds.TotalRaceTime)
        {
            tempCount = Mathf.Clamp((int)((float)tempTotal / (float)count * 100), 0, 100);
        }
        if (tempCount == 0 && count > 0)
        {
            tempCount = 1;
        }
        bar2.Progress = tempCount;
        if (tempCount == 100)
        {
            if (tempData.TwoStarId != DataIds.TotalRaceTime)
            {
                // The second flight waits until the first star is counted, so stars land in order
                // over successive frames.
                if (finishStarNum == 1 && !startAction)
                {
                    path[2].x = -10;
                    StartAtar();
                }
            }
            else
            {
                stars[1].RefreshMaterial(GUI3DSkinType.star);
                if (finishStarNum == 1 && !startAction)
                {
                    finishStarNum = 2;
                }
            }
        }
        else
        {
            stars[1].RefreshMaterial(GUI3DSkinType.starNull);
            if (finishStarNum > 1)
            {
                finishStarNum = 1;
            }
        }
        text_Bar2.Text = (int)count + " / " + tempTotal;

		mission3.Text = string.Format(SelectLevelManager.TransformType(tempData.ThreeStarId), tempData.ThreeStarTargetData);
		
        count = tempData.ThreeStarData * addtion;
        tempTotal = tempData.ThreeStarTargetData;
        tempCount = Mathf.Clamp((int)((float)count / (float)tempTotal * 100), 0, 100);
        if (tempData.ThreeStarId == DataIds.TotalRaceTime)
        {
            tempCount = Mathf.Clamp((int)((float)tempTotal / (float)count * 100), 0, 100);
        }
        if (tempCount == 0 && count > 0)
        {
            tempCount = 1;
        }
        bar3.Progress = tempCount;
        if (tempCount == 100)
        {
            if (tempData.ThreeStarId != DataIds.TotalRaceTime)
            {
                if (finishStarNum == 2 && !startAction)
                {
                    path[2].x = 30;
                    StartAtar();
                }
            }
            else
            {
                stars[2].RefreshMaterial(GUI3DSkinType.star);
            }
        }
        else
        {
            stars[2].RefreshMaterial(GUI3DSkinType.starNull);
            if (finishStarNum > 2)
            {
                finishStarNum = 2;
            }
        }
        text_Bar3.Text = (int)count + " / " + tempTotal;
    }
    void OnEnable()
    {
        timeTemp = Time.time;
    }

    private void StartAtar()
    {
        if (!startRace)
        {
            return;
        }
        Debug.Log("开始星级动画");
       
        startAction = true;
        timer = 0.0f;
        StarTarget.gameObject.SetActive(true);

        // Keys built from time and value alone have flat tangents, so the curve rises to 0.5 at
        // 0.8, holds there until 1.3, then reaches 1 at 2.0.
        curve = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(0.8f, 0.5f), new Keyframe(1.3f, 0.5f), new Keyframe(2.0f, 1.0f));
    }

    private void UpdateAtar()
    {
        // At 0.8 curve units per second, a flight takes 2.5 seconds of DeltaTime, with the hold
        // from 1.0 to about 1.63 seconds.
        timer += MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime * 0.8f;

        float evalute = curve.Evaluate(timer);
        evalute = Mathf.Clamp(evalute, 0.0f, 1.0f);

        StarTarget.localPosition = iTween.PointOnPath(path, evalute);

        // it's the factor depend on distance. If evalute = 0, v = 0.9. If evalute = 0.5, v = 0
        float v = Mathf.Abs(0.5f - evalute) * 1.8f;
        // The scale is 1 - v, so the star is at 0.1 size at both ends of the path and full size at
        // its middle.
        StarTarget.localScale = Vector3.one * (1 - v);

        // Away from the hold point the star spins 12 degrees each frame and any effect there is
        // destroyed; on the hold it stops spinning, and one effect is spawned with a sound.
        if (evalute != 0.5f)
        {
            StarTarget.Rotate(-Vector3.forward * 12, Space.World);
            if (clone)
            {
                GameObject.Destroy(clone);
            }
        }
        else
        { 
            if (!clone)
            {
                clone = Instantiate(effects) as GameObject;
                clone.transform.parent = StarTarget;
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localScale = Vector3.one *5.0f;
                clone.SetActive(true);

                if(MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListInGame"))
                    MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_STAR2_01);
            }
            else
            {
                clone.SetActive(true);
            }
            StarTarget.localRotation = Quaternion.identity;
            Vector3 local_scale = StarTarget.localScale;
            StarTarget.localScale = local_scale;
        }

        // Past the last key Evaluate returns 1, so this fires once timer reaches 2.0.
        if (evalute == 1.0f)
        {
            FinishAtar();
        }
    }
    private void FinishAtar()
    {
        Debug.Log("结束星级动画");
        startAction = false;
        // The arrival effect is parented to this object at the path's end point, so it stays after
        // StarTarget is hidden; HideEffects removes it 0.6 seconds later.
        clone = Instantiate(effects) as GameObject;
        clone.transform.parent = this.transform;
        clone.transform.localPosition = path[2];
        clone.transform.localScale = Vector3.one * 5.0f;
        clone.SetActive(true);
        timer = 0.0f;
        StarTarget.gameObject.SetActive(false);
        // The new count picks which icon lights, so a flight always fills the next star in order.
        finishStarNum++;
        switch (finishStarNum)
        {
            case 1:
                stars[0].RefreshMaterial(GUI3DSkinType.star);
                break;
            case 2:
                stars[1].RefreshMaterial(GUI3DSkinType.star);
                break;
            case 3:
                stars[2].RefreshMaterial(GUI3DSkinType.star);
                break;
        }
        Invoke("HideEffects", 0.6f);
    }
    private void HideEffects()
    {
        GameObject.Destroy(clone);
    }
}
