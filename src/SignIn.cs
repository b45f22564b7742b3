/*
 * Handles a daily sign-in panel. Awake registers the sign button and calls Init, which reads the
 * last sign-in day and the claimed count from PlayerPrefs. Init shows either the sign or the close
 * button and marks each already-claimed day. Signing marks the current day accepted, stores today
 * and count+1, and reruns Init. It then adds that day's amount to soft cash, saves, and shows a
 * reward popup.
 */
using UnityEngine;
using System;

public class SignIn : MonoBehaviour {

    public static SignIn Instance;
    public GUI3DButton clickButton;
    public DaySet[] AllDays;
    public SignInData[] AllData;
    public Transform select;
    public GUI3DButton signButton;
    public GUI3DButton closeButton;
    public GUI3DText Countdown;
    public GUI3DText FlashText;
    int dayOfYear;
    public int dayNum;
    int dayLast;
    string[] nameRewards = new string[] { "100金币", "阿罗哈滑板", "10钻石", "蓝色幽魂", "20钻石", "虹吸推进器", "30钻石", "圣诞老人" };

    void Awake()
    {
        signButton.ReleaseEvent += OnReleaseSign;
        Instance = this;
        dayOfYear = DateTime.Now.DayOfYear;
        Init();
    }
    void OnReleaseClick(GUI3DOnReleaseEvent evt)
    {

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Init()
    {
        dayLast = PlayerPrefs.GetInt("SignInTimeLast", 0);
        dayNum = PlayerPrefs.GetInt("SignInNum", 0);
          // The count wraps after 12 days, so a stored 13 becomes day index 1 in memory.
          if (dayNum >= 12)
          {
             dayNum -= 12;
             PlayerPrefs.GetInt("SignInNum", dayNum);
          }
          


        // Only the day of the year is compared, not the year.
        if (dayLast == DateTime.Now.DayOfYear)
        {
            signButton.gameObject.SetActive(false);
            closeButton.gameObject.SetActive(true);
        }
        else
        {
            signButton.gameObject.SetActive(true);
            closeButton.gameObject.SetActive(false);
        }

        for (int a = 0; a < AllDays.Length; a++)
        {
            // With dayNum 3, days 0 to 2 get ShowReward(false) and the rest get true.
            if (a < dayNum)
            {
                AllDays[a].ShowReward(false);
            }
            else
            {
                AllDays[a].ShowReward(true);

            }
        }

    }

    void OnReleaseSign(GUI3DOnReleaseEvent evt)
    {
        

        Debug.Log("领取签到奖励");
        // dayNum must be below AllDays.Length here.
        AllDays[dayNum].Accepted();
        // The claimed index is kept because dayNum is reloaded as count+1 before the reward
        // lookup.
        int saveOld = dayNum;
        PlayerPrefs.SetInt("SignInTimeLast", DateTime.Now.DayOfYear);
        PlayerPrefs.SetInt("SignInNum", dayNum+1);

        dayLast = PlayerPrefs.GetInt("SignInTimeLast", 0);
        dayNum = PlayerPrefs.GetInt("SignInNum", 0);

        // Rerunning Init hides the sign button, since dayLast now equals today.
        Init();
        // The amount is always added as soft cash, whatever isMoney, isDiamond or ItemID say.
        GameDataBase<GameData>.Instance.PlayerSoftCash += AllData[saveOld].amount;
        GameDataBase<GameData>.Instance.Save(true);
        Debug.Log(GameDataBase<GameData>.Instance.PlayerSoftCash + "签到奖励 ：" + AllData[saveOld].amount + ";" + GameDataBase<GameData>.Instance.PlayerSoftCash);
        GUI3DPopupManager.Instance.ShowPopup("LogInReward", AllData[saveOld].amount.ToString(), CallLogInAward);
    }
    void CallLogInAward(GUI3DPopupManager.PopupResult res)
    {
        //无所谓鸟的回调
    }

    void OnReleaseClose(GUI3DOnReleaseEvent evt)
    {
    }
}


/// <summary>
/// Holds one day's reward. This panel only reads amount.
/// </summary>
[Serializable]
public class SignInData
{
    public bool isMoney;
    public bool isDiamond;
    public int ItemID;
    public int amount;
}
