/*
 * Runs a one-shot count-up on a text, a "value / total" text and a progress bar, with an optional
 * pop effect between its two phases. AddAction attaches a new instance to the first target it is
 * given and passes it the data through SetActionData. Update counts from valueStart to the value
 * before the addition, pops effectTarget up and back, and then counts on to valueTarget. At the
 * end it disables itself and calls the end callback with an empty string, and OnDisable then
 * destroys the component.
 */
using UnityEngine;

public class RiseActionManager : MonoBehaviour {

    public delegate void ActionEvent(string res);
    ActionEvent actionEndEvent;    //回调

    public GUI3DText textTarget;  //文字目标...
    public GUI3DText textBarTarget;  //文字目标...
    public GUI3DProgressBar barTarget;
    public Transform effectTarget;
    public float duration = 2;  //动画时间
    public float effectsTime = 0.5f;  //动画时间

    public float valueTarget;//终值
    public float valueStart; //始值
    public float valueTotal; //历史值

    float additionValue;  //加成值；

    bool startAction=true; //开始动画
    bool isVip;  

    bool playSound; //播放声音
    bool Effects;   
    float timer;  //计时器
    float currentValue;   //当前值
    float currentStartValue; 
    float currentTargetValue;  
    int stage=0;
    int flag=1;
    bool goBack;
    Vector3 targetPos;
    Vector3 targetSize=Vector3.one;


    /// <summary>
    /// 加成动画
    /// </summary>
    /// <param name="text"> text文字 </param>
    /// <param name="bar">  bar </param>
    /// <param name="Eff"> 文字向上偏移效果 </param>
    /// <param name="totalValue">总值---需比最终值大</param>
    /// <param name="fromValue">数目初始值</param>
    /// <param name="toValue">数目终值</param>
    /// <param name="addition">数目加成数值</param>
    /// <param name="call">回调</param>
    public static void AddAction(GUI3DText text, GUI3DText textBar, GUI3DProgressBar bar, Transform Eff, float totalValue, float fromValue, float toValue, float addition, ActionEvent call, bool Sound=false) {
        // The component goes on the first non-null of text, textBar and bar; if all three are
        // null, nothing is added and call is never invoked.
        RiseActionManager t;
        if (text)
        {
            t = text.gameObject.AddComponent<RiseActionManager>();
        }
        else if (textBar)
        {
            t = textBar.gameObject.AddComponent<RiseActionManager>();
        }
        else if (bar)
        {
            t = bar.gameObject.AddComponent<RiseActionManager>();
        }
        else return;
        t.SetActionData(text, textBar,bar, Eff, totalValue, fromValue, toValue, addition, call,Sound);
    }

    public void SetActionData(GUI3DText text, GUI3DText textBar, GUI3DProgressBar bar, Transform Eff, float totalValue, float fromValue, float toValue, float addition, ActionEvent call,bool sound) 
    {
        playSound = sound;
        if (playSound)
        {
            Debug.Log("播放音效SND_ChangeCoin");
            MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_ChangeCoin);
        }
        if (text != null)
        {
            //刷新大厅 text 文字，需刷新
            textTarget = text;
        }
        if (textBar != null)
        {
            //刷新大厅 text 文字，需刷新
            textBarTarget = textBar;
        }
        if (bar != null)
        {
            //刷新大厅 bar
            barTarget = bar;
        }
        if (Eff != null)
        {
            //刷新大厅 bar 特效
            effectTarget = Eff;
            // Base position for the pop effect; Update adds its offsets to this position.
            targetPos = effectTarget.localPosition;
        }

        additionValue = addition;
        valueTarget = toValue;
        valueStart = fromValue;
        valueTotal = totalValue;

        currentTargetValue = valueTarget / addition;
        if (call != null)
        {
            // The callback is added with +=, so a second SetActionData call on the same instance
            // keeps the first callback as well.
            actionEndEvent += call;
        }
    }

    void Update() {
        timer += Time.deltaTime;
        if (startAction)
        {
            // Stage 0 counts to the value before the addition, and stage 1 counts from there to
            // the final value. Stage 1 is only reached when additionValue is non-zero, so its
            // division never uses zero. E.g. 0 to 150 with an addition of 1.5 and a duration of 2
            // counts to 100 in two seconds, pops, then counts to 150.
            switch (stage)
            {
                case 0:
                    if (additionValue != 0)
                    {
                        currentValue = Mathf.Lerp(valueStart, (valueTarget / additionValue), (timer / duration));
                    }
                    else {
                        currentValue = Mathf.Lerp(valueStart,valueTarget, (timer / duration));
                    }
                    break;
                case 1:
                    currentValue = Mathf.Lerp((valueTarget / additionValue), valueTarget, (timer / duration));
                    break;
                case 2:
                    break;
                default:
                    break;
            }

            if (barTarget != null)
                barTarget.Progress = Mathf.Clamp((int)((currentValue / valueTotal) * 100), 0, 100);
            if (textTarget != null)
            {
                textTarget.Text = ((int)currentValue) + string.Empty;
            }
            if (textBarTarget != null) {
                textBarTarget.Text = (int)currentValue + " / " + valueTotal;
            }

            if (timer > duration)
            {
                timer = 0;
                // The pop follows only stage 0, and only with a non-zero addition; otherwise both
                // flags end false and the next frame finishes the run.
                if (stage < 1 && additionValue != 0) {
                    Effects = true;
                }
                startAction = false;
                if (playSound) {
                    MonoBehaviorSingleton<SoundManager>.Instance.StopGui<SndIdInGame>(SndIdInGame.SND_ChangeCoin);
                }
                stage++;
            }
        }
        else if (Effects)
        {
            // t grows from 0 to 0.5 over effectsTime, so the target grows by up to 0.5 in scale
            // and rises by up to 4 units.
            var t = Mathf.Lerp(0, 0.5f, timer / effectsTime);
            if (effectTarget != null)
            {
                effectTarget.localScale = targetSize + Vector3.one * t * flag;
                effectTarget.localPosition = targetPos + Vector3.up * t * 8 * flag;
            }

            if (timer > effectsTime)
            {
                if (goBack)
                {
                    // Second half done: counting resumes for stage 1, the sound restarts, and the
                    // base is reset for any later pop.
                    timer = 0;
                    Effects = false;
                    startAction = true;
                    if (playSound)
                    {
                        MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_ChangeCoin);
                    }
                    goBack = false;
                    flag = 1;
                    if (effectTarget != null)
                        targetPos = effectTarget.localPosition;
                    targetSize = Vector3.one;
                }
                else
                {
                    // First half done: the grown scale and raised position become the new base and
                    // flag turns negative, so the second half subtracts the same offsets and
                    // returns the target to where it began.
                    if (effectTarget != null)
                    {
                        targetPos = effectTarget.localPosition;
                        targetSize = effectTarget.localScale;
                    }
                    timer = 0;
                    goBack = true;
                    flag = -1;
                }
            }
        }else{
            Debuger.Log("结束整个动画");
            this.enabled = false;
            if (actionEndEvent != null)
            {
                actionEndEvent(string.Empty);
            }
        }
    }
    void OnDisable() {
        if (playSound) {
            MonoBehaviorSingleton<SoundManager>.Instance.StopGui<SndIdInGame>(SndIdInGame.SND_ChangeCoin);
        }
        // Destroys the component on any disable, including the one at the end of Update, so each
        // AddAction call animates only once.
        GameObject.Destroy(this);
    }
    void OnEnable() {
    }
}
