/*
 * Drives the level-select screen. On enable it fills the star and coin progress box, redraws the
 * avatar and marks each level button as passed, next to unlock or locked. LevelData holds one
 * button's star, icon and number objects and switches their look through SetState, while levels
 * holds the matching LevelStateSet effects. SelectLevelRefresh stores the chosen level in
 * SelectLevel_New.selectLevel and fills the three mission lines. When stamina allows, it also
 * plays the enter effect and starts a 0.8 second timer, which Update turns into the GoNext
 * transition.
 */
using UnityEngine;
[System.Serializable]
public class LevelData
{
    public enum LevelState
    {
        locking,
        unlock,
        NoCustoms//显示进入关卡
    }
    public  GUI3DObject[] starObj;
    public  GUI3DObject levelIcon;
    public GUI3DObject numObj;
    /// <summary>
    /// The button is taken from levelIcon's parent, so each level icon must sit under a
    /// GUI3DButton. starNum matters only for unlock: with three star objects and starNum 2, the
    /// first two are shown and the third is hidden.
    /// </summary>
    public void SetState(LevelState state,int starNum=0)
    {
        GUI3DButton button = levelIcon.transform.parent.GetComponent<GUI3DButton>();
     
        switch (state)
        {
            case LevelState.unlock://///////////已经解锁,该行根据星星数量显示不同
                for (int i = 0; i < starObj.Length; i++)
                {
                    if (i < starNum)
                        starObj[i].gameObject.SetActive(true);
                    else
                        starObj[i].gameObject.SetActive(false);
                }

                levelIcon.RefreshMaterial(GUI3DSkinType.level_num_bg);
               
              
                button.enabled = true;
                numObj.gameObject.SetActive(true);
                break;
            // NoCustoms and unlock both leave the button clickable; only locking disables it and
            // hides the level number.
            case LevelState.NoCustoms://将要解锁的关卡,显示完成任务以解锁
                for (int i = 0; i < starObj.Length; i++)////当将要解锁的关卡的时候将星星全部隐藏
                    starObj[i].gameObject.SetActive(false);
                levelIcon.RefreshMaterial(GUI3DSkinType.chapter_exam_bg);
             
             
                button.enabled = true;
                numObj.gameObject.SetActive(true);
                break;
            case LevelState.locking://未解锁
                for (int i = 0; i < starObj.Length; i++)
                    starObj[i].gameObject.SetActive(false);
                levelIcon.RefreshMaterial(GUI3DSkinType.lock_bg);
              
                button.enabled = false;
                numObj.gameObject.SetActive(false);
                break;
         
            default:
                break;
        }
    }
}
public class SelectLevelManager : MonoBehaviour
{
    public static SelectLevelManager Instance;
    public LevelData[] levelData_All;
    public LevelStateSet[] levels;
    public GUI3DObject avatarIcon;
    public GUI3DText levelNum;
    public GUI3DText mission_1;
    public GUI3DText mission_2;
    public GUI3DText mission_3;
    public VersuslevelSelect reference;

    public StaminaManager stamina;
    public GameObject effectsEnter;
    public GameObject effectsSelect;
    public GUI3DText StarNum;
    public GUI3DText CoinNum;
    private bool _isDelay= false;
    private float _startTime = 0;
    private GameObject selectEffect;
    private int star_Skins_ID=1245;
    private int star2_Skins_ID=1246;
    private int MaxActiveLevel = 4;

    /// <summary>
    /// Both effect helpers create a new copy on each call and set local position, rotation and
    /// scale after parenting, so size scales the copy uniformly relative to parent.
    /// </summary>
    public GameObject GetEffectsEnter(Transform parent,float size=30)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(effectsEnter);
        if (parent)
            obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(0, 0, -30);
        obj.transform.localRotation =Quaternion.identity;
        obj.transform.localScale = Vector3.one * size;
        return obj;
    }
    public GameObject GetEffectsSelect(Transform parent, float size = 40)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(effectsSelect);
        if (parent)
            obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(0, 180, 0);
        obj.transform.localScale = Vector3.one * size;
        return obj;
    }
    void Awake()
    {
        Instance = this;
        ItemInfo avater = Shop.Instance.GetCurrentCharacter();
        avatarIcon.RefreshMaterial(avater.PictureGroup, avater.PictureName);
        avatarIcon.ObjectSize = Vector2.zero;
        avatarIcon.RefreshUV();
    }
    

	// Use this for initialization
	void Start () {
	    
        
    }
	
	// Update is called once per frame
	void Update () {
        // realtimeSinceStartup does not depend on Time.timeScale, so the 0.8 second wait holds
        // even when the game is paused. Clearing the flag makes the transition fire once per
        // selection.
        if (_isDelay)
        {
            float times = Time.realtimeSinceStartup - _startTime;
            if (Time.realtimeSinceStartup - _startTime>=0.8f)
            {

                GUI3DManager.Instance.ExecuteTransition("GoNext");
                _isDelay = false;
                // selectLevel is 1-based, so level n's enter effect sits at levels[n-1]; a value
                // of 0 or less skips the removal.
                if (SelectLevel_New.selectLevel>0)
                {
                    levels[SelectLevel_New.selectLevel-1].RemoveEffectEnter();
                }
               
            }
        }
	}

    void OnEnable() 
    {
        // Level 13's unlock conditions supply the targets. While BlockMaxLevel is below 13, the
        // box shows total stars against UnlockCondition1Data plus UnlockCondition2Data as the coin
        // figure; otherwise the box, two parents above StarNum, is hidden.
        LevelDataInfo lastLevel = LevelsDataManager.Instance.GetLevelDataById(13);

        if (LevelsDataManager.Instance.BlockMaxLevel < 13)
        {
		    StarNum.transform.parent.parent.gameObject.SetActive(true);
            StarNum.Text = ""+LevelsDataManager.Instance.GetLevelsTotalStars() +" / "+ lastLevel.UnlockCondition1Data;
            CoinNum.Text = lastLevel.UnlockCondition2Data.ToString();
        }
        else
        {
		    StarNum.transform.parent.parent.gameObject.SetActive(false);
        }
       

        ItemInfo avater = Shop.Instance.GetCurrentCharacter();
        avatarIcon.RefreshMaterial(avater.PictureGroup, avater.PictureName);
        avatarIcon.ObjectSize = Vector2.zero;
        avatarIcon.RefreshUV();
        SetLevelActive();
    }

    /* Transform Instance language */
    public static string TransformType(DataIds type)
    {
        // Returns a string.Format template whose {0} receives the mission's target value. Unknown
        // types get a template with no placeholder, so the value is dropped.
        switch (type) {
            case DataIds.GetCoins: return "获取{0}个金币";
            case DataIds.GetFood: return "获取{0}个食物";
            case DataIds.GetScore: return "获取{0}分数";
            case DataIds.HitEskimos: return "撞击{0}只海豹";
            case DataIds.HitPenguins: return "撞击{0}只企鹅";
            case DataIds.OnAirTime: return "飞行时间{0}秒";
            case DataIds.SnowballTime: return "变身雪球{0}秒";
            case DataIds.SnowMobileTime: return "使用滑雪车{0}秒";
            case DataIds.SprintingTime: return "冲刺{0}秒";
            case DataIds.TotalRaceTime: return "比赛时间{0}秒";           
            default: return "无";
        }
    }

    public void SelectLevelRefresh(int selectLevelNum,bool isContinue=true)
    {

        Debug.Log(" 选择的关卡    ：   "+selectLevelNum);

        // selectLevelNum is 1-based, which is why levels[selectLevelNum - 1] is used below.
        SelectLevel_New.selectLevel = selectLevelNum;
        LevelDataInfo info = LevelsDataManager.Instance.GetLevelDataById(selectLevelNum);
        levelNum.Text = "" + selectLevelNum;
        
        mission_1.Text = string.Format(TransformType(info.OneStarId), info.OneStarData);
        mission_2.Text = string.Format(TransformType(info.TwoStarsId), info.TwoStarsData);
        mission_3.Text = string.Format(TransformType(info.ThreeStarsId), info.ThreeStarsData);
        if (isContinue)
        {
            // The stamina check reads the level in LevelStartPreferences.CurrentLevelSelect, not
            // selectLevelNum, and is skipped when EndlessStrength is set.
            LevelDataInfo data = LevelsDataManager.Instance.GetLevelDataById(LevelStartPreferences.CurrentLevelSelect);
            if (!GameDataBase<GameData>.Instance.EndlessStrength)
            {
                if (GameDataBase<GameData>.Instance.PlayerStrength < data.Strength)
                {
                    GUI3DPopupManager.Instance.ShowPopup("StrengthWarn", "您的体力不足了,现在就前往体力供给站!", Call);
                }
                else
                {
                    levels[selectLevelNum - 1].SetEffectEnter();
                    // The timer starts only when none is pending. A second selection within 0.8
                    // seconds adds its enter effect without restarting the wait.
                    if (!_isDelay)
                    {
                        _isDelay = true;
                        _startTime = Time.realtimeSinceStartup;
                    }
                }
            }
            else
            {
                levels[selectLevelNum - 1].SetEffectEnter();
                if (!_isDelay)
                {
                    _isDelay = true;
                    _startTime = Time.realtimeSinceStartup;
                }
            }
        }
      
    }
    void StartNextUI()
    {
        GUI3DManager.Instance.ExecuteTransition("GoNext");
    }
       /// <summary>
       /// Popup callback: a No answer is passed to StaminaManager.OnRelease with an empty release
       /// event, and other answers do nothing.
       /// </summary>
       private void Call(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.No)
        {
            StaminaManager.OnRelease(new GUI3DOnReleaseEvent());
        }
    }
    void SetLevelActive()
    {
        // levelActionMax holds the highest index that already ran SetLight, defaulting to 0, so
        // the light plays once per newly reached level.
        int defaultLevelMaxValue = PlayerPrefs.GetInt("levelActionMax", 0);
        Debug.Log("最大解锁数=" + LevelsDataManager.Instance.BlockMaxLevel);
        Debug.Log("最大通关数=" + LevelsDataManager.Instance.PassMaxLevel);

        //遍历所有关卡，若已经解锁，则刷新其星星数
        for (int i = 0; i < levels.Length; i++)
        {
            // Star counts are looked up by the name of each level icon's parent. levelData_All is
            // indexed by the same i, so it needs at least as many entries as levels.
            int starNumTemp = LevelsDataManager.Instance.GetCurrentLevelStar(levelData_All[i].levelIcon.transform.parent.name);
            // Example with PassMaxLevel 3 and BlockMaxLevel 4: indices 0-2 are passed and only get
            // stars on levels[i], index 3 is the next level to beat, and 4 onward are locked. When
            // the two maxima are equal, no index takes the middle branch.
            if (i <= LevelsDataManager.Instance.PassMaxLevel-1)
            {
              
                if (i < levels.Length)
                    levels[i].SetStar(starNumTemp);
                else
                {
                    Debug.Log("！！！！！！！！！！！！！！关卡数"+levels.Length);
                }
            }
            else if (i == LevelsDataManager.Instance.BlockMaxLevel - 1 && LevelsDataManager.Instance.BlockMaxLevel != LevelsDataManager.Instance.PassMaxLevel)////刚好解锁下一关卡前刷新第一个未解锁关卡
            {
                // Above the stored index, the button is locked, then lit, and the index is saved.
                // Equal to it, the button is only selected; below it, only a log is written.
                if (i < levels.Length && i > defaultLevelMaxValue)
                {

                    levels[i].SetLock();
                    levels[i].SetLight();
                    PlayerPrefs.SetInt("levelActionMax", i);

                }
                else if (i == defaultLevelMaxValue)
                {
                    levels[i].SetSelect();
                }
                else
                {
                    Debug.Log("！！！！！！！！！！！！！！关卡数" + levels.Length);
                }
                // The next level to unlock gets the NoCustoms look whichever of those paths ran.
                levelData_All[i].SetState(LevelData.LevelState.NoCustoms, starNumTemp);
            }
            else///解锁以后刷新剩余的未解锁关卡
            {
                if (i < levels.Length)
                {

                    levels[i].SetLock();

                }
                else
                {
                    Debug.Log("！！！！！！！！！！！！！！关卡数" + levels.Length);
                }
 
                levelData_All[i].SetState(LevelData.LevelState.locking, starNumTemp);
            }
        }//for
    }


}
