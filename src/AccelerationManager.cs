/*
 * Turns 3D GUI button events into static steering, jump and brake flags, and runs the two paid
 * boosts: the snowball spurt and the snowmobile. Awake subscribes OnPress, OnRelease and OnDrag to
 * the buttons, which branch on the target object's name; presses raise flags and releases clear
 * them. A spurt comes from a stored count, a free tutorial use or 25 units of soft cash. When all
 * of these are lacking, the game is paused and a shop purchase is chained through
 * OnCloseNotEnoughMoney and OnPurchase, which retries the boost. A started spurt runs a 20-second
 * cooldown that Update shows by sliding VehicleFuel back to the rest position captured in Start.
 * Timed hints lead the player to the spurt and then to the snowmobile, tracked by PlayerPrefs
 * keys.
 */
using UnityEngine;
using System.Xml.Serialization;
public class AccelerationManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance; the spurt and SnowBall handlers change the stored spurt
    /// count through it.
    /// </summary>
    public static AccelerationManager Instance;
    /// <summary>
    /// Steering value shared statically. Left/right presses nudge it by one frame's deltaTime
    /// within [-1, 1], dragging sets it from the direction knob's x offset, and releasing any of
    /// those buttons sets it back to 0.
    /// </summary>
    public static float accelerationValue = 0;
    /// <summary>
    /// Jump and brake flags are static so any code can poll them. The *First variants are true only
    /// for the first press after a release, and jumpRelease is set on release but is not cleared
    /// here.
    /// </summary>
    public static bool jump=false;
    public static bool jumpFirst = false;
    public static bool jumpRelease = false;
    public static bool addspeed = false;
    public static bool brake  = false;
    public static bool brakeFirst = false;
    public GUI3DButton leftButton;
    public GUI3DButton rightButton;
    public GUI3DButton directionButton;
    public GUI3DButton jumpButton;
    public GUI3DButton addspeedButton;
    public GUI3DButton brakeButton;
    public GUI3DButton spurtButton;
    /// <summary>
    /// In-memory copy of the stored spurt count; Awake loads it from the "spurtNum" key, and the
    /// property setter keeps the field, label and key in step.
    /// </summary>
    int spurtNumAll = 0;    //玩家总共冲刺次数
    /// <summary>
    /// The getter reads the stored key, falling back to the field, while the setter logs, updates
    /// the label and persists. So setSpurtNum-- with 3 stored writes 2 to all three places.
    /// </summary>
    public int setSpurtNum
    {
        get
        {
            return PlayerPrefs.GetInt("spurtNum", spurtNumAll);
        }
        set
        {
            Debuger.Log("改变冲刺数量：" + value);
            spurtNumAll = value;
            spurtNumText.Number = spurtNumAll;
            PlayerPrefs.SetInt("spurtNum", spurtNumAll);
        }
    }
    public GUI3DText spurtNumText;
    public GUI3DButton spurt1Button;
    public GUI3DButton vehicleButton;

    public Transform ChongciShowText;   //引导冲刺的
    /// <summary>
    /// Snowmobile hint, shown by ShowHuaxuecheText once the spurt hint has been used.
    /// </summary>
    public Transform HuaxuecheShowText;

    public GameObject JetpackText;
    public static bool isDay=true;                      //用于引导页面判断是白天还是黑夜

    private Vector3 firstPos = Vector3.zero;
    private Vector3 deltaTemp = new Vector3(1, 0, 0);
    private ActionCode state1;
    private bool isDraging = false;  
    private Vector3 currentPos;
    /// <summary>
    /// Shared by jump and brake presses. It is cleared on the first press so the matching *First
    /// flag is raised once, and it is set again when the jump or brake button is released.
    /// </summary>
    private bool isFirst = true;
    private int num = 0;
    /// <summary>
    /// When true, the addspeed button no longer raises jump and the jump button does, unless the
    /// avatar is in one of the five states listed in OnPress.
    /// </summary>
    public static bool equipJetpack = false;
    /// <summary>
    /// Name of the last pressed action button; Update clears it every frame.
    /// </summary>
    private string pressName = string.Empty;

    public  bool isCDTime = false;              //用于判断滑雪车、冲刺CD是否进入CD的标识符

    ItemInfo item;
    /// <summary>
    /// Raised while the not-enough-cash purchase flow runs and lowered in OnPurchase.
    /// </summary>
    public static bool isShowSDK=false;

    /// <summary>
    /// Remembers which boost ran out of cash ("spurt" or "spurt1") so OnPurchase can retry that
    /// same boost after the shop returns.
    /// </summary>
    private string clickType = string.Empty;

    /// <summary>
    /// True from a spurt start until ResetCD or CancelFreezing; while it is true, further spurt
    /// presses are ignored.
    /// </summary>
    private bool Vehicleing;
    /// <summary>
    /// Time scale saved just before OnCloseNotEnoughMoney pauses the game, and restored by
    /// OnPurchase and by the decline path of OnGiftCall.
    /// </summary>
    private float timeScale;
    /// <summary>
    /// Time.time when the current cooldown began; Update measures the 20-second cooldown from it.
    /// </summary>
    private float startTime;
    public Transform VehicleFuel;
    /// <summary>
    /// Rest position of the fuel gauge, captured in Start before any spurt offsets it.
    /// </summary>
    private Vector3 VehicleFuelPos;


    private void OnGUI()
    {
    }

    /// <summary>
    /// Shows the jetpack hint; pressing addspeed hides it again.
    /// </summary>
    public void SetJetpackText()
    {
        JetpackText.SetActive(true);
    }
    void HideJetpackText()
    {
        JetpackText.SetActive(false);
    }

    /// <summary>
    /// Wires every button to the shared handlers, which branch on the target object's name, so a
    /// renamed button object stops matching any case. The snowmobile button's parent starts hidden
    /// until ShowHuaxuecheText reveals it, and the spurt count is read from PlayerPrefs with 0 as
    /// the default.
    /// </summary>
    void Awake()
    {
        Instance = this;
        if (JetpackText)
        {
            JetpackText.SetActive(false);
        }
        leftButton.PressEvent += OnPress;
        rightButton.PressEvent += OnPress;
        leftButton.ReleaseEvent += OnRelease;
        rightButton.ReleaseEvent += OnRelease;
        // The drag-based direction control is optional; without it only the left and right buttons
        // steer.
        if (directionButton != null)
        {
            Debuger.Log("     坐标    " + directionButton.transform.position);
            directionButton.ReleaseEvent += OnRelease;
            directionButton.DragEvent += OnDrag;
        }
	
        jumpButton.ReleaseEvent += OnRelease;
        jumpButton.PressEvent += OnPress;

        addspeedButton.ReleaseEvent += OnRelease;
        addspeedButton.PressEvent += OnPress;

        brakeButton.ReleaseEvent += OnRelease;
        brakeButton.PressEvent += OnPress;

        // Spurt buttons act only on release, so they register no press handler.
        spurtButton.ReleaseEvent += OnRelease;
        spurt1Button.ReleaseEvent += OnRelease;
        spurt1Button.transform.parent.gameObject.SetActive(false);
      
        spurtNumAll = PlayerPrefs.GetInt("spurtNum", 0);
        spurtNumText.Number = spurtNumAll;
       

    }

    /// <summary>
    /// Left and right change steering by one frame's deltaTime per press event. For example, a
    /// deltaTime of 0.016 s moves 0 to -0.016 on leftbutton, and the clamp keeps repeated presses
    /// within [-1, 1].
    /// </summary>
    void OnPress(GUI3DOnPressEvent evt)
    {
        Debuger.Log("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&OnPress"+Time.frameCount);
        Debuger.Log("****** 按压事件  " +evt.Name+evt.Target+ evt.Position);
        switch (evt.Target.name)
        {
            case "leftbutton":
            accelerationValue -= Time.deltaTime;
            accelerationValue = Mathf.Clamp(accelerationValue, -1f, 1f);
            break;
             case "rightbutton":
            accelerationValue += Time.deltaTime;
            accelerationValue = Mathf.Clamp(accelerationValue, -1f, 1f);
            break;
            // Without a jetpack, the addspeed button raises the jump flag; it also dismisses the
            // jetpack hint.
            case "addspeed":
                pressName = "addspeed";
                Debug.Log("加速1   "+jump);
                if (JetpackText.activeInHierarchy)
                {
                    JetpackText.SetActive(false);
                }
                if (!equipJetpack)
                {
                    jump = true;
                }
                Debug.Log("加速2   " + jump);
                break;
            case "jump":
                pressName = "jump";
                ActionCode current = CharHelper.GetAvatar().avatarStateMachine.GetCurrentState();
                Debuger.Log(" 跳跃!"+ current);
                if (equipJetpack && current != ActionCode.WARP &&
                    current != ActionCode.SNOWMOBILE_SLIDING &&
                    current != ActionCode.SNOWMOBILE_JUMPING &&
                    current != ActionCode.SNOWBALL_SLIDING && current != ActionCode.USING_BIRD)
                {
                    jump = true;
                }
                else if (current == ActionCode.USING_BIRD)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        brakeFirst = true;
                    }
                    else
                    {
                        brakeFirst = false;
                    }
                    brake = true;
                }

                Debuger.Log("跳跃"+ isFirst + jumpFirst);
                // The first press after a release raises jumpFirst once. On the bird, a true
                // isFirst sets brakeFirst and clears isFirst just above, so this block then sees
                // false and leaves jumpFirst false.
                if (isFirst)
                {
                    num++;
                    if (num > 0)
                    {
                        isFirst = false;
                    }
                    jumpFirst = true;
                }
                else
                {
                    jumpFirst = false;
                }

                break;
            case "brake":
                pressName = "brake";
                // Braking is ignored on the bird, where the jump button brakes instead.
                if (CharHelper.GetAvatar().avatarStateMachine.GetCurrentState()!= ActionCode.USING_BIRD)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        brakeFirst = true;
                    }
                    else
                    {
                        brakeFirst = false;
                    }
                    brake = true;
                }
                
                break;
        }

    }

    /// <summary>
    /// Steering follows the direction knob's local x divided by 100, so x = 50 gives 0.5 and x =
    /// -30 gives -0.3.
    /// </summary>
    void OnDrag(GUI3DOnDragEvent evt)
    {
       accelerationValue = directionButton.transform.localPosition.x / 100;
    }

    /// <summary>
    /// Release handling clears the input flags and runs every boost purchase; each refusal either
    /// returns silently or shows a short warning.
    /// </summary>
    void OnRelease(GUI3DOnReleaseEvent evt)
    {
        MeshRenderer mr = transform.GetComponent<MeshRenderer>();
        switch (evt.Target.name)
        {
            case "controlbutton":
                // Snaps the knob back to the centre and zeroes steering.
                directionButton.transform.localPosition = new Vector3(0, 0, -1);
                accelerationValue = 0;
                break;
            case "addspeed":
                jump = false;
                jumpFirst = false;
                jumpRelease = true;
                break;
            // Releasing jump resets both jump and brake state, since on the bird the jump button
            // also drives the brake.
            case "jump":
                num = 0;
                jump = false;
                isFirst = true;
                jumpFirst = false;
                jumpRelease = true;
                brake = false;
                brakeFirst = false;
                break;
            case "brake":
                brake = false;
                brakeFirst = false;
                isFirst = true;
                break;

            // Spurt paid from the stored count. With a count above 0, it is refused silently
            // during cooldown or death, and with a warning in a listed vehicle, bird, warp, start
            // or wall-hit state.
            case "SnowBall":

                Debug.Log("aa" + setSpurtNum);
                if(spurtNumAll>0)
                {
                    if (isCDTime){ return;}
                    state1 = CharHelper.GetAvatar().avatarStateMachine.GetCurrentState();
                    if (state1 == ActionCode.DEAD || state1 == ActionCode.DEAD_BY_ACID || state1 == ActionCode.DEAD_BY_FALL || state1 == ActionCode.DEAD_BY_LAVA)
                    {
                        return;
                    }

                    if (state1 == ActionCode.USING_BIRD|| state1 == ActionCode.WARP
                        || state1 == ActionCode.WAITING_VERSUS_START||state1== ActionCode.HIT_WALL
                        ||state1== ActionCode.SNOWBALL_SLIDING
                        || state1== ActionCode.SNOWBALL_EQUIP_JETPACK || state1== ActionCode.SNOWBALL_JUMPING
                        || state1== ActionCode.SNOWBALL_ON_AIR
                        || state1==ActionCode.SNOWMOBILE_SLIDING
                        || state1==ActionCode.SNOWMOBILE_ON_AIR
                        || state1== ActionCode.SNOWMOBILE_JUMPING
                        || state1== ActionCode.SNOWMOBILE_DOUBLE_JUMPING
                        || state1== ActionCode.SNOWMOBILE_BRAKING)
                    {
                        // The warning prefab is parented to RewardWarnPanel, reset to unit scale
                        // and destroyed after one second.
                        var go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                        go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                        go.transform.localScale = Vector3.one;
                        RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                        rewardWarn.RewardIconType = RewardIconType.none;
                        rewardWarn.RewardText = "请稍后再试!";
                        GameObject.Destroy(go, 1f);
                        return;
                    }



                    // Starts the spurt. The gauge drops 170 units along forward, the count drops
                    // by one through the property, and isCDTime starts Update's 20-second
                    // countdown.
                    Vehicleing = true;
                    startTime = Time.time;
                    if (VehicleFuel != null)
                    {
                        VehicleFuel.localPosition -= Vector3.forward * 170;
                    }
                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowball);
                    Instance.setSpurtNum--;
                    isCDTime = true;
                }
                else
                {
                    // With no spurts left, the game is paused, and the gift popup's answer goes to
                    // buyGiftSnowball, which restores the time scale.
                    Time.timeScale = 0;
                    GUI3DPopupManager.Instance.ShowPopup("Gift_snowball0", buyGiftSnowball);
                }

                break;
            case "spurt":

                // No stacking: a running spurt or a wall-hit state blocks a new one silently.
                if (Vehicleing||CharHelper.GetAvatar().avatarStateMachine.GetCurrentState()== ActionCode.HIT_WALL)
                {
                    return;
                }

                // Gold-world levels refuse spurts with a warning.
                if(MissionMonthDayManager.isGoldWorld)
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "冲刺吃不到金币的哦!";
                    GameObject.Destroy(go, 1f);
                    return;
                }

                ActionCode current = CharHelper.GetAvatar().avatarStateMachine.GetCurrentState();
                if (current == ActionCode.USING_BIRD || current == ActionCode.WARP || current == ActionCode.SNOWBALL_SLIDING
                    || current == ActionCode.SNOWBALL_ON_AIR || current == ActionCode.SNOWBALL_JUMPING)
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "请稍后再试!";
                    GameObject.Destroy(go, 1f);
                    return;
                }

                // The first-time tutorial spurt is free while its hint is visible and the
                // shown-key is missing; it uses no count and no cash.
                if ((!PlayerPrefs.HasKey("ShowedChongciText")) && ChongciShowText.gameObject.activeInHierarchy)
                {
                    Debug.Log("++++");
                    Vehicleing = true;
                    isCDTime = true;
                    startTime = Time.time;
                    if (VehicleFuel != null)
                    {
                        VehicleFuel.localPosition -= Vector3.forward * 170;
                    }
                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowball);
                }
                else if (spurtNumAll > 0)
                {
                    Debug.Log("++++");
                    setSpurtNum -= 1;
                    spurtNumText.Number = spurtNumAll;
                    Vehicleing = true;
                    isCDTime = true;
                    startTime = Time.time;
                    if (VehicleFuel != null)
                    {
                        VehicleFuel.localPosition -= Vector3.forward * 170;
                    }
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "使用冲刺功能!";
                    GameObject.Destroy(go, 1f);

                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowball);
                }
                else if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 25)
                {
                    Debug.Log("++++");
                    // The 25 is deducted and saved to both GameDataBase and PlayerPrefsWrapper
                    // before the boost starts.
                    GameDataBase<GameData>.Instance.PlayerSoftCash -= 25;
                    isCDTime = true;
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
                    Vehicleing = true;
                    startTime = Time.time;
                    if (VehicleFuel != null)
                    {
                        VehicleFuel.localPosition -= Vector3.forward * 170;
                    }
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "花费25钻石成功购买冲刺!";
                    GameObject.Destroy(go, 1f);

                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowball);  
                }
                else
                {
                    Debug.Log("++++");
                    // clickType records the boost so OnPurchase retries it. Removing the handler
                    // before adding it keeps a single subscription however often this runs.
                    clickType = "spurt";
                    MM.showToast("钻石不足,请充值!");
                    MissionMonthDayManager.Instance.realTime = Time.realtimeSinceStartup;
                    MissionMonthDayManager.Instance.isDelay = true;
                    MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
                    MissionMonthDayManager.Instance.CallBackEvent += OnCloseNotEnoughMoney;
                }

                // Ending the tutorial grants 3 spurts, marks both hints as shown and schedules the
                // snowmobile hint in 10 seconds; ShowHuaxuecheText needs the key set here.
                if (ChongciShowText.gameObject.activeInHierarchy)
                {
                    Debug.Log("++++");
                    ChongciShowText.gameObject.SetActive(false);
                    Instance.setSpurtNum = 3;
                    PlayerPrefs.SetString("ShowedChongciText", "Showed");
                    PlayerPrefs.SetString("ShowedHuaxuecheText", "Showed");
                    Invoke("ShowHuaxuecheText",10);
                }

             
                break;
            // Snowmobile boost: free while its hint is visible, otherwise 25 units of soft cash,
            // otherwise the not-enough-cash flow with clickType "spurt1". Unlike spurt, it sets
            // neither Vehicleing nor the cooldown.
            case "spurt1":
                ActionCode currents = CharHelper.GetAvatar().avatarStateMachine.GetCurrentState();
                if (currents == ActionCode.HIT_WALL)
                {
                    return;
                }
                if (currents == ActionCode.USING_BIRD || currents == ActionCode.WARP || currents == ActionCode.USING_JETPACK
                    || currents == ActionCode.JETPACK || currents == ActionCode.SNOWMOBILE_SLIDING || currents == ActionCode.SNOWMOBILE_JUMPING
                    || currents == ActionCode.SNOWMOBILE_ON_AIR || currents == ActionCode.SNOWMOBILE_SIDE_IMPACT
                    || currents == ActionCode.SNOWMOBILE_DOUBLE_JUMPING || currents == ActionCode.SNOWBALL_SLIDING
                    || currents == ActionCode.SNOWBALL_ON_AIR || currents == ActionCode.SNOWBALL_JUMPING)
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "请稍后再试!";
                    GameObject.Destroy(go, 1f);
                    return;
                }

                if (HuaxuecheShowText.gameObject.activeInHierarchy)
                {
                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowmobile);

                }
                else if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 25)
                {
                    GameDataBase<GameData>.Instance.PlayerSoftCash -= 25;
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
               
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "花费25钻石成功购买滑雪车!";
                    GameObject.Destroy(go, 1f);
                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowmobile);
                }
                else
                {
                    clickType = "spurt1";
                    MM.showToast("钻石不足,请充值!");
                    MissionMonthDayManager.Instance.realTime = Time.realtimeSinceStartup;
                    MissionMonthDayManager.Instance.isDelay = true;
                    MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
                    MissionMonthDayManager.Instance.CallBackEvent += OnCloseNotEnoughMoney;
                }


                // The hint is hidden after the purchase check, so the free branch above still sees
                // it as visible.
                if (HuaxuecheShowText.gameObject.activeInHierarchy)
                {
                    HuaxuecheShowText.gameObject.SetActive(false);
                    PlayerPrefs.SetString("ShowedHuaxuecheText", "Showed");
                }
             
                break;
            // Releasing either side button recentres steering.
            case "leftbutton":
                Debuger.Log("释放leftbutton");
                accelerationValue =0;
                break;
            case "rightbutton":
                Debuger.Log("释放rightbutton");
                accelerationValue = 0;
                break;


        }
       
    }

    /// <summary>
    /// Popup answer for an empty spurt count. Yes buys shop item 9120 and leaves the game paused
    /// until OnPurchase2; any other answer resumes at normal speed.
    /// </summary>
    private void buyGiftSnowball(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Positive)
        {
            item = Shop.Instance.GetItem(9120);
            Shop.Instance.Purchase(9120, OnPurchase2);
        }
        else
            Time.timeScale = 1;

    }

    /// <summary>
    /// Resumes at time scale 1 whatever the purchase result.
    /// </summary>
    void OnPurchase2(Shop.PurchaseResult res, string error)
    {
        if (res == Shop.PurchaseResult.Ok)
        {
            Debug.Log("Goumaichenggong9999999999999999999999999999999");
         
           
        }
        else
        {
            Debug.Log("Goumaichenggong4444444444444444444444444444444444");
        }
        Time.timeScale = 1;
    }


    /// <summary>
    /// Same purchase as buyGiftSnowball, without looking up the item first.
    /// </summary>
    void callbackConfirm(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Positive)
        {
            Shop.Instance.Purchase(9120, OnPurchase2);
        }
        else
            Time.timeScale = 1;
    }

    /// <summary>
    /// Clears the vehicle flag so spurt presses are accepted again; the cooldown flag is left as it
    /// is.
    /// </summary>
    void CancelFreezing()
    {
        Vehicleing = false;
    }




    /// <summary>
    /// One-shot handler: it unsubscribes itself first, saves and zeroes the time scale, then picks
    /// the shop item by balance and carrier. It buys 2000 with at least 5 soft cash, 2003 when
    /// MainMenuQuit.isDianxin is set and the card id is 3, and 2004 otherwise. OnPurchase undoes
    /// the pause.
    /// </summary>
    void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
    {

        isShowSDK = true;



        MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
             timeScale = Time.timeScale;
             Debuger.Log("时间缩放***************************************" + timeScale);
             Time.timeScale = 0;




         if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 5)
         {
             Shop.Instance.Purchase(2000, OnPurchase);
         }
         else if (MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
         {
             Shop.Instance.Purchase(2003, OnPurchase);
         }
         else
         {
             Shop.Instance.Purchase(2004, OnPurchase);
         } 



       
    }

    /// <summary>
    /// Gift popup answer. Yes buys item 9008 through OnPurchase; no resumes the saved time scale
    /// and either retries the spurt with cash or re-arms the not-enough-cash flow.
    /// </summary>
    void OnGiftCall(GUI3DPopupManager.PopupResult result)
    {
        Debuger.Log("礼包回调");
        if (result == GUI3DPopupManager.PopupResult.Positive)
        {
            isShowSDK = true;
            Shop.Instance.Purchase(9008, OnPurchase);
        
        }
        else
        {
            Time.timeScale = timeScale;
                if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 25)
                {
                    GameDataBase<GameData>.Instance.PlayerSoftCash -= 25;
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
                    Vehicleing = true;
                    startTime = Time.time;
                    if (VehicleFuel != null)
                    {
                        VehicleFuel.localPosition -= Vector3.forward * 170;
                    }
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "花费25钻石成功购买冲刺!";
                    GameObject.Destroy(go, 1f);

                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowball);

                }
                else
                {
                    clickType = "spurt";
                    MM.showToast("钻石不足,请充值!");
                    MissionMonthDayManager.Instance.realTime = Time.realtimeSinceStartup;
                    MissionMonthDayManager.Instance.isDelay = true;
                    MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney;
                    MissionMonthDayManager.Instance.CallBackEvent += OnCloseNotEnoughMoney;
                }

            
        
        }
    }
    /// <summary>
    /// Restores the saved time scale and, whatever res says, retries the boost named by clickType
    /// if the balance now covers 25; with less, nothing else happens.
    /// </summary>
    void OnPurchase(Shop.PurchaseResult res, string error)
    {
        Debuger.Log("恢复时间缩放***************************************" + timeScale + res);

        isShowSDK = false;
        Time.timeScale =timeScale;
        switch (clickType)
        {
            case "spurt":
                if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 25)
                {
                    GameDataBase<GameData>.Instance.PlayerSoftCash -= 25;
                    isCDTime = true;
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
                    Vehicleing = true;
                    startTime = Time.time;
                    if (VehicleFuel != null)
                    {
                        VehicleFuel.localPosition -= Vector3.forward * 170;
                    }
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "花费25钻石成功购买冲刺!";
                    GameObject.Destroy(go, 1f);

                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowball);
                }
                break;
            case "spurt1":
                if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 25)
                {
                    GameDataBase<GameData>.Instance.PlayerSoftCash -= 25;
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
                    GameObject go = (GameObject)Instantiate(Resources.Load("Reward/RewardWarn"));
                    go.transform.parent = GameObject.Find("RewardWarnPanel").transform;
                    go.transform.localScale = Vector3.one;
                    RewardWarn rewardWarn = go.GetComponent<RewardWarn>();
                    rewardWarn.RewardIconType = RewardIconType.none;
                    rewardWarn.RewardText = "花费25钻石成功购买滑雪车!";
                    GameObject.Destroy(go, 1f);
                    CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowmobile);
                }
                break;
        }
    }

    /// <summary>
    /// Runs after Awake and before the first Update, so the cooldown animation and ResetCD have a
    /// rest position to return to.
    /// </summary>
    void Start()
    {
        if (VehicleFuel != null)
        {
            VehicleFuelPos = VehicleFuel.localPosition;
        }

    }

    /// <summary>
    /// Ends the cooldown; Vehicleing and the gauge position are reset only when a gauge is
    /// assigned.
    /// </summary>
    public void ResetCD()
    {
        UnityEngine.Debug.Log("充值。。。。。。。。。。。。。。。。。");

        isCDTime = false;
        if(Vehicleing&&VehicleFuel!=null)
        {
                Vehicleing = false;
                VehicleFuel.localPosition = VehicleFuelPos;
         
        }
    }

    void Update()
    {
        // Keyboard shortcuts trigger each vehicle type, a tint, a portal hit or state logging
        // directly, without the purchase checks of the button handlers.
        if(Input.GetKeyDown(KeyCode.F1))
        {
            CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowmobile);//滑雪车
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Bird);//滑翔翼
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Jetpack);//喷气背包
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            CharHelper.GetAvatar().flags.VehicleHit(VehicleType.Snowball);//滚雪球(冲刺)
            print(CharHelper.GetAvatar().avatarStateMachine.GetCurrentState());
        }
        if (Input.GetKeyDown(KeyCode.F8))
        {
            print(CharHelper.GetAvatar().ActiveVehicleType);
        }
        if (Input.GetKeyDown(KeyCode.F5))
        {
            CharHelper.GetAvatar().flags.VehicleHit(VehicleType.JetpackBomb);//小火箭(喷气背包升级)
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            Color a = new Color(19, 109, 197, 0.7f);
            GUI3DGlobalParameters.Instance.TintNonPopupMaterials(a);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            CharHelper.GetAvatar().flags.PortalEnterHit();
        }

		if (Input.GetKey (KeyCode.Alpha1)) {
            Debug.Log(CharHelper.GetAvatar().avatarStateMachine.GetCurrentState());

		}


        // pressName only survives until the next Update.
        pressName = string.Empty;
        // The gauge moves linearly from -170 to 0 over 20 s at 8.5 units per second; 10 s in, it
        // sits at 10 × 8.5 − 170 = −85. At 20 s, or with no gauge, ResetCD ends the cooldown, so
        // without a gauge it lasts a single frame.
        if (isCDTime)
        {
            if (Time.time - startTime <20 && VehicleFuel != null)
            {
                VehicleFuel.localPosition = VehicleFuelPos + Vector3.forward * ((Time.time - startTime) * 8.5f - 170);
            }
            else

            {
                ResetCD();
            }
        }

    }
    //每次进入游戏启用文本提示
    public void ShowText()
    {
        Debug.Log("显示");
        // Hides both hints first so that only the delayed spurt hint can appear.
        HideText();
        Invoke("ShowChongciText",10);
    }
    //每次存气球和捡到金币时隐藏新手引导提示
    public void HideText()
    {
        Debug.Log("隐藏   1111111111111111111");
        HuaxuecheShowText.gameObject.SetActive(false);
        ChongciShowText.gameObject.SetActive(false);

    }

    //显示冲刺提示
    void ShowChongciText()
    {
        Debug.Log("引导冲刺");
        // Shows the hint only until the spurt tutorial is done, and also reveals the spurt
        // button's parent.
        if (!PlayerPrefs.HasKey("ShowedChongciText"))
        {
            ChongciShowText.gameObject.SetActive(true);
            spurtButton.transform.parent.gameObject.SetActive(true);
        }
    }

    //显示滑雪车引导提示
    void ShowHuaxuecheText()
    {
        Debug.Log("引导滑雪车");
        // Runs only after the spurt tutorial and reveals the snowmobile button that Awake hid.
        if (PlayerPrefs.HasKey("ShowedChongciText"))
        {

            HuaxuecheShowText.gameObject.SetActive(true);
            spurt1Button.transform.parent.gameObject.SetActive(true);
            PlayerPrefs.SetString("ShowedChongciText", "Showed");

        }
    }
}
