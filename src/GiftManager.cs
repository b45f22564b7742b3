/*
 * Shows gift-purchase popups and then resumes whatever the caller was doing. Each ShowPushBilling
 * overload stores a continuation in fields: a pending GUI transition, a pending shop purchase, or
 * ending the game without resurrection. It then picks gift 9003 or 9004 and opens a popup through
 * ShowGiftByID. OnCloseBuyGift waits for the shop's PurchaseRefresh on Yes, or calls GiftCallBack
 * at once otherwise. GiftCallBack runs the stored continuation and clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 该类为礼包的管理类
/// </summary>
public class GiftManager : MonoBehaviour
{
    public static GiftManager Instance;

    /// <summary>
    /// Init replaces this table with five defaults only when it holds fewer than five entries.
    /// </summary>
    public GiftData[] giftAll = new GiftData[5];
    /// <summary>
    /// Maps shop item ids to gift data whose ShowNum sets how many popup variants ShowGiftByID
    /// picks from.
    /// </summary>
    public Dictionary<int, GiftData> awardRelation = new Dictionary<int, GiftData>();
    private bool isEndNoResurrect = false;


    void Init()
    {
        Instance = this;
        if (giftAll == null || giftAll.Length < 5)
        {
            //	name, id, awardList,num
            giftAll = new GiftData[]{
                new GiftData("礼包a",1,new int[1],2), //测试用的两个礼包
                new GiftData("礼包b",2,new int[1],2),
                new GiftData("土豪",9003,new int[]{7,13, 4221,4220,4219, 4305,4303,4301, 4003,4007,4008, 4503,4101},3),
                new GiftData("超值",9002,new int[]{11, 4301,4305,4010,4002},2),
                new GiftData("道具",9004,new int[]{9,3,5,9},2)
            };
        }
        // Dictionary.Add throws on a duplicate key, so Init must run only once per instance.
        awardRelation.Add(9001, new GiftData("特惠礼包",1,new int[1],1)); //道具尝鲜礼包 .特惠礼包
        awardRelation.Add(9002, new GiftData("超值礼包",1,new int[1],1)); //钻石土豪礼包 .超值礼包
        awardRelation.Add(9003, new GiftData("土豪礼包",1,new int[1],3)); //幸运礼包 .土豪3选1
        awardRelation.Add(9004, new GiftData("道具礼包",1,new int[1],2)); //无限大礼包 .道具礼包2选1
        awardRelation.Add(9005, new GiftData("护盾礼包",1,new int[1],2)); //护盾火焰礼包
        awardRelation.Add(9006, new GiftData("天使特惠",1,new int[1],2)); //天使特惠
        awardRelation.Add(9007, new GiftData("天使救援",1,new int[1],2)); //天使救援
        awardRelation.Add(9991, new GiftData("免费礼包a",1,new int[1],1)); //免费礼包a
        awardRelation.Add(9992, new GiftData("免费礼包b",1,new int[1],1)); //免费礼包b


    }

    void Awake()
    {
        Init();
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
    }

    private void Update()
    {
        //测试按S提前开始游戏
        if( Input.GetKeyDown( KeyCode.S ) )
        {
            MonoBehaviorSingleton<GameLogic>.Instance.EarlyStart();
        }

        //测试按P推送计费点
        if (Input.GetKeyDown(KeyCode.P))
        {
            ShowPushBilling();
        }

        //测试按I显示月度任务
        if (Input.GetKeyDown(KeyCode.I))
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMissionMonthDay", false);
        }
    }

    /// <summary>
    /// While false, GiftCallBack does nothing, leaving stored transitions, purchases and the
    /// end-game flag in place.
    /// </summary>
    private bool isCallBack;

    /// <summary>
    /// 推送计费点
    /// </summary>
    public void ShowPushBilling(bool isEndNoResurrect = false)
    {
        // isCallBack follows the flag, so a plain ShowPushBilling() runs no continuation after the
        // popup closes.
        this.isEndNoResurrect = isEndNoResurrect;
        isCallBack = isEndNoResurrect;
        int GiftID = CheckOwnGift();
        this.ShowGiftByID(GiftID);

    }

    string ExcuteTransition = null;
	GUI3DTransitionManager.OnTransitionExecEnd callbackTemp;
	bool enqueue = false;

    
    /// <summary>
    /// The named transition runs only after the gift popup is dismissed or the purchase refreshes,
    /// and only when isCallBack is true.
    /// </summary>
    public void ShowPushBilling(string name, GUI3DTransitionManager.OnTransitionExecEnd callback, bool isCallBack = true, bool _enqueue = false)
    {

        this.isCallBack = isCallBack;
        this.ExcuteTransition = name;
        this.callbackTemp = callback;
        this.enqueue = _enqueue;
        int GiftID = CheckOwnGift();
        this.ShowGiftByID(GiftID);
        
    }

    private int IDTemp;
    private ShopBase<Shop>.OnPurchase OnPurchase;

    /// <summary>
    /// 推送计费点
    /// </summary>
    public void ShowPushBilling(int ID, ShopBase<Shop>.OnPurchase callback)
    {
        this.IDTemp = ID;
        this.OnPurchase= callback;
        int GiftID = CheckOwnGift();
        this.ShowGiftByID(GiftID);

    }

    private int CheckOwnGift()
    {
        // 9003 is the default; 9004 is used once the "buyo3bool" pref is 0, and a missing key
        // counts as 1.
        int GiftID = 9003;

        if (PlayerPrefs.GetInt("buyo3bool", 1) == 0)
        {
            GiftID = 9004;

        }

        return GiftID;
    }

    /// <summary> 显示指定ID的礼包 </summary>
    public void ShowGiftByID(int id, bool random = false, int num = 1)
    {
        Debug.Log("显示礼包ID：" + id);

        string GiftName = "0";
        // A known id overrides num with its ShowNum. Integer Random.Range excludes the upper
        // bound, so 9003 (ShowNum 3) opens "BuyItemGift9003_0", "_1" or "_2".
        if (awardRelation.ContainsKey(id))
        {
            num = awardRelation[id].ShowNum;
        }
        GiftName = UnityEngine.Random.Range(0, num).ToString();
        object[] args = { MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(id) };
        GUI3DPopupManager.Instance.ShowPopup("BuyItemGift" + id + "_" + GiftName, string.Empty , string.Empty, OnCloseBuyGift, args);
    }


    /// <summary> 显示指定ID的礼包 </summary>
    public void ShowGiftByID(int id, GUI3DPopupManager.OnCloseCallback call, bool random = false, int num = 1)
    {
        Debuger.Log("显示礼包ID：" + id);
        string GiftName = "0";
        if (awardRelation.ContainsKey(id))
        {
            num = awardRelation[id].ShowNum;
        }
        GiftName = UnityEngine.Random.Range(0, num).ToString();

        // The caller's callback replaces OnCloseBuyGift, so this overload does not reach
        // GiftCallBack.
        object[] args = { MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(id) };
        GUI3DPopupManager.Instance.ShowPopup("BuyItemGift" + id + "_" + GiftName, string.Empty, string.Empty, call);

    }

    /// <summary> 显示第几个id的礼包 </summary>
    public void ShowGiftByID(GiftType type, bool random = false, int num = 2)
    {
        int id = (int)type;
        this.ShowGiftByID(id, random, num);
    }




    //该参数是用于确认弹出购买物品的 弹框里的按钮选项的
    private void OnCloseBuyGift(GUI3DPopupManager.PopupResult result)
    {
        Debug.Log("关闭礼包弹框 " + result);
        //判断是点击的确定还是取消
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            // GiftCallBack unsubscribes itself from PurchaseRefresh when it runs with isCallBack
            // true.
            MonoBehaviorSingletonCreate<Shop>.Instance.PurchaseRefresh += GiftCallBack;
		}
		else {
			GiftCallBack ();
		}
	}
		
	
	private void GiftCallBack()
	{

        if (isCallBack)
        {
            Debug.Log("计费点回调：礼包弹出");
		MonoBehaviorSingletonCreate<Shop>.Instance.PurchaseRefresh -= GiftCallBack;
		// The name is copied before the fields are cleared, so the LoadInGame check below still
		// sees it.
		string executedTransition = ExcuteTransition;
		if (ExcuteTransition != null) {
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(ExcuteTransition, callbackTemp , enqueue);
			callbackTemp = null;
			ExcuteTransition = null;
			enqueue = false;
		}

        if (OnPurchase != null) {
            MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(IDTemp,OnPurchase);
            // -100 and null mark that no purchase is pending, so a later callback does not buy
            // again.
            IDTemp = -100;
            OnPurchase = null;
        }
            // After the LoadInGame transition, any popup still open is closed with Cancel.
            if (executedTransition == "LoadInGame"
                    && GUI3DPopupManager.Instance != null
                    && GUI3DPopupManager.Instance.CurrentPopup != null
                ) {
                GUI3DPopupManager.Instance.CloseCurrentPopup (GUI3DPopupManager.PopupResult.Cancel, true);
            }
            // Ending without resurrection waits until the gift popup closes, then the flag resets
            // so it fires once.
            if (this.isEndNoResurrect)
            {
                Debug.Log("结束游戏");
                MonoBehaviorSingleton<GameLogic>.Instance.EndGameNoResurrect();
                this.isEndNoResurrect = false;

            }
        }
	}
}

/// <summary>
/// Serializable gift record holding a name, an id, the AwardList ids and ShowNum, the number of
/// popup variants.
/// </summary>
[System.Serializable]
public class GiftData
{
    public string Name;
    public int    ID;
    public int[]  AwardList;
    public int ShowNum;

    public GiftData(string name, int id, int[] awards, int showNum)
    {
        this.Name = name;
        this.ID = id;
        this.AwardList = awards;
        this.ShowNum = showNum;
    }

}
