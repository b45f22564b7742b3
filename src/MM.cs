/*
 * Bridges the game to Java methods on the Android UnityPlayer's current activity for payments,
 * channel and card queries, dialogs, toasts, analytics events and exit handling. Each method that
 * calls Java first runs Init lazily through the shared init flag, then makes one or more
 * AndroidJavaObject calls on currActivity. Off Android, each such method makes no call and returns
 * a fixed default (false, -1, "-1" or an empty string). Prices come from two separate lookups: Buy
 * uses chargeCodeName with a price table chosen by card id and channel, while showPay uses buyId
 * with buyMoney.
 */
using System;
using UnityEngine;

public class MM : MonoBehaviour
{
    private static int helpnum;
    private static AndroidJavaClass unityClass;
    /// <summary>
    /// Every bridge call goes through this activity object; it stays null on other platforms, where
    /// all methods skip their calls.
    /// </summary>
    private static AndroidJavaObject currActivity;
    /// <summary>
    /// Set to true just before Init runs; every Java-calling method checks it, so the activity
    /// lookup happens on the first call, whichever method makes it.
    /// </summary>
    private static bool init;
    public static bool PushMoreSDK = false;
    /// <summary>
    /// Set by Buy to the code it was last given.
    /// </summary>
    public static string productType;
    public static bool GoSdkEnoughMoney = false;
    /// <summary>
    /// chargeCodeName, MMPayCodeRmb and MMPayCodeRmb_DX are parallel arrays of 13 entries: the code
    /// at index i is priced by index i of the chosen table, so a new code needs a price at the same
    /// index in both tables.
    /// </summary>
    public static string[] chargeCodeName = new string[] { "6wGold", "15wGold", "38wGold", "158wGold", "czDlb", "czJS", "czJSlb", "czBJlb", "xsTHlb", "czXQ", "wxTLlb", "10TL", "VIPTQ" };
    private static int[] MMPayCodeRmb = new int[] { 200, 400, 0x3e8, 0xbb8, 0xb54, 900, 0x76c, 0x640, 0x3e8, 800, 0xaf0, 100, 0xa28 };
    private static int[] MMPayCodeRmb_DX = new int[] { 200, 400, 0x3e8, 0x7d0, 0x76c, 900, 0x708, 0x4b0, 0x3e8, 800, 0x5dc, 100, 0x640 };

    private static string appid = string.Empty;
    public static string key = "YOUR_KEY";
    private static string Strparam;
    private static string Strparamnum;
    private static string apkKey = "YOUR_APK_KEY";

    private static string apkKey_ct = "YOUR_APK_KEY_CT";

    private static string apkKey_1 = "YOUR_APK_KEY_1";

    /// <summary>
    /// buyId and buyMoney are a second, separate pair of parallel arrays with 11 entries, read by
    /// showPay through getBuyMoney rather than by Buy.
    /// </summary>
    public static string[] buyId = new string[] { "bk1", "bk2", "bk3", "bk4", "b04", "b05", "b07", "b06", "b01", "b02", "b03" };
    public static int[] buyMoney = new int[] { 200, 400, 0x3e8, 0x7d0, 600, 400, 200, 0x7d0, 10, 600, 0x7d0 };


    /// <summary>
    /// Prices the code with getBuyRmb, so an unknown code is sent with a price of 0; the int
    /// returned by showPaySDK is ignored.
    /// </summary>
    public static void Buy(string productID)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            productType = productID;
            // This log line makes two extra bridge calls, getImsi and getAppid, before the payment
            // call.
            Debug.Log(GetMSICardID() + "++++++++++++++++++++++++++" + CheckLTChannel());
            int k = currActivity.Call<int>("showPaySDK", new object[] { "/Shop", "ConfirmPurchase", string.Empty, getBuyRmb(productID), productID });

        }
    }

    /// <summary>
    /// True only on Android when the Java getAppid call returns exactly "8511"; CheckXDChannel runs
    /// the same test against "8512".
    /// </summary>
    public static bool CheckLTChannel()
    {
        bool flag = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            string channel_id = currActivity.Call<string>("getAppid", new object[] { string.Empty });
            if ("8511" == channel_id)
            {
                flag = true;
            }
        }
        return flag;
    }

    public static void getConfirmWin()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Use Confirm Win+{{{{{{{{{{{{{{{{{{{{{{{{{{{{{{{{{");
            if (!init)
            {
                init = true;
                Init();
            }
            int k = currActivity.Call<int>("AllActivityList", new object[] { "/Shop", "ShowWin" });
        }
    }

    /// <summary>
    /// Returns -1 off Android, otherwise whatever Java getImsi returns; the value 3 is the one
    /// getBuyRmb and CheckXDChannelAndQuit test for.
    /// </summary>
    public static int GetMSICardID()
    {
        int num = -1;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            num = currActivity.Call<int>("getImsi", new object[] { string.Empty });
            Debug.Log(num + "???????????????????????");
        }
        return num;
    }

    public static string getGamePackageName()
    {
        string str = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            str = currActivity.Call<string>("getGamePackageName", new object[0]);
        }
        return str;
    }

    /// <summary>
    /// Exits only when both checks hold: the channel id is "8512" and GetMSICardID returns 3.
    /// Returns whether the exit call was made.
    /// </summary>
    public static bool CheckXDChannelAndQuit()
    {
        bool flag = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            if (CheckXDChannel() && (GetMSICardID() == 3))
            {
                flag = true;
                int k = currActivity.Call<int>("exitGame", new object[] { string.Empty });

                Debug.Log("DX Exit");
            }
        }
        return flag;
    }

    public static int getAPKVersionCode()
    {
        int num = -1;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            num = currActivity.Call<int>("getVserionCode", new object[0]);
        }
        return num;
    }

    /// <summary>
    /// Linear, case-sensitive search of chargeCodeName; the first match picks its index in one of
    /// two price tables. Example: "czJS" is index 5 and gives 900 from either table, while "6wGold"
    /// is index 0 and gives 200. An unknown code returns 0 without any bridge call.
    /// </summary>
    public static int getBuyRmb(string key)
    {
        for (int i = 0; i < chargeCodeName.Length; i++)
        {
            if (chargeCodeName[i].Equals(key))
            {
                // GetMSICardID is tested first, so CheckXDChannel's getAppid call runs only when
                // it returned 3. Both Java calls repeat on every lookup, and off Android the card
                // id is -1, so MMPayCodeRmb is used.
                if ((GetMSICardID() == 3) && CheckXDChannel())
                {
                    Debug.Log("dianxin Pay");
                    return MMPayCodeRmb_DX[i];
                }
                Debug.Log("Yidong liantong Pay");
                return MMPayCodeRmb[i];
            }
        }
        return 0;
    }

    public static bool CheckXDChannel()
    {
        bool flag = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            string channel_id = currActivity.Call<string>("getAppid", new object[] { string.Empty });
            if ("8512" == channel_id)
            {
                flag = true;
            }
        }
        return flag;
    }

    /// <summary>
    /// Returns "-1" off Android, while the channel checks return false there.
    /// </summary>
    public static string GetAppid()
    {
        string str = "-1";
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            str = currActivity.Call<string>("getAppid", new object[] { string.Empty });
        }
        return str;
    }

    public static bool GetEnoughMoneyType()
    {
        bool flag = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            flag = currActivity.Call<bool>("getBuyType", new object[] { string.Empty });
        }
        return flag;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Passes uid straight to Java pushToast as the message; NotEnoughSkulliesPopup uses it for its
    /// short-cash message.
    /// </summary>
    public static void showToast(string uid)
    {
        Debug.Log("开始延迟");
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            int k = currActivity.Call<int>("pushToast", new object[] { uid });
        }
    }
    /// <summary>
    /// Reads UnityPlayer.currentActivity. Callers set init before calling, so it runs at most once
    /// through those checks.
    /// </summary>
    private static void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    /// <summary>
    /// Makes the same showPaySDK call as Buy, but the first two arguments come from the caller and
    /// the price from getBuyMoney. Example: uid "b01" is index 8 and sends 10.
    /// </summary>
    public static void showPay(string uid, string ojectName, string methodName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            if (showPay_Check(uid, ojectName, methodName))
            {
                int k = currActivity.Call<int>("showPaySDK", new object[] { ojectName, methodName, string.Empty, getBuyMoney(uid), uid });
            }
            else
            {
                showDialog_check();
            }
        }
    }
    public static bool showPay_Check(string uid, string ojectName, string methodName)
    {
        return true;
    }

    public static void showDialog_check()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            int k = currActivity.Call<int>("showDialog_Check", new object[] { string.Empty, string.Empty });
        }
    }

    public static void showDuiHuan(string ojectName, string methodName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            int k = currActivity.Call<int>("showDuiHuan", new object[] { ojectName, methodName });
        }
    }

    public static void showSendCode(string ojectName, string methodName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            int k = currActivity.Call<int>("getSendCode", new object[] { ojectName, methodName });
        }
    }

    public static void showMore()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            int k = currActivity.Call<int>("showMore", new object[] { string.Empty });
        }
    }

    public static void onExitEvent()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            int k = currActivity.Call<int>("onExitEvent", new object[] { "exit" });
        }
    }

    /// <summary>
    /// Forwards the five strings to Java onEvent and logs eventId with the returned int.
    /// NotEnoughSkulliesPopup reports purchases with eventId "3" and pack pushes with "2".
    /// </summary>
    public static void onEvent(string eventId, string subevent, string param, string sucflag, string parames = "")
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            int flag = currActivity.Call<int>("onEvent", new object[] { eventId, subevent, param, sucflag, parames });
            Debug.Log(string.Format("{0}={1}", eventId, flag));
        }
    }

    public static void onBuyButtonPressed(string MMID)
    {
    }

    public static void onBuyCardsButtonPressed(string MMID)
    {
    }

    /// <summary>
    /// Calls Java exitGame with the given name; the parameterless overload calls onExit instead.
    /// </summary>
    public static void exitGame(string ojectName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            print("退出游戏");
            currActivity.Call<int>("exitGame", new object[] { ojectName });
        }
    }

    /// <summary>
    /// Returns the Java GetExitState result, or false off Android.
    /// </summary>
    public static bool GetExitType(string ojectName)
    {
        bool flag = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            Debug.Log("退出游戏new");
            flag = currActivity.Call<bool>("GetExitState", new object[] { ojectName });
        }
        return flag;
    }

    public static void exitGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!init)
            {
                init = true;
                Init();
            }
            Debug.Log("退出游戏new");
            currActivity.Call<int>("onExit", new object[0]);
        }
    }

    /// <summary>
    /// Returns 0 for an id not in buyId; matching uses string.Equals, so it is case-sensitive.
    /// Example: "bk4" is index 3 and returns buyMoney[3].
    /// </summary>
    public static int getBuyMoney(string key)
    {
        for (int i = 0; i < buyId.Length; i++)
        {
            if (buyId[i].Equals(key))
            {
                return buyMoney[i];
            }
        }
        return 0;
    }
}
