/*
 * Runs the main menu screen's extra behaviour. Start hooks up the settings button, moves to the
 * login state on a new day and may mark shop gift items as purchased. Update handles debug keys
 * and an exit request from Escape or the Moga B button. OnEnable fills the daily mission reward
 * panel. Exit goes either through MM's own call or through an ExitGame popup whose DONE result
 * quits the application.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainMenuQuit : MonoBehaviour
{
	private bool buttonEscape; 
	public static string log = string.Empty;
	public static bool isDianxin = false;
	/// <summary>
	/// Returns true only when every listed item is purchased, so an empty array gives true.
	/// </summary>
	private bool CheckGiftBuy(int[] all)
    {
        foreach (int itemIndex in all)
        {
            if (!MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(itemIndex).Purchased)
                return false;
        }
        return true;
    }
	
	void Awake()
	{
		MM.getConfirmWin();  
	}

	void OnGUI()
	{
	}

	
	IEnumerator Start()
	{
		setting_btn.ReleaseEvent += OnRelease;
        // Fires GoLogin when the stored SignInTimeLast day number differs from today's day of the
        // year. A missing key defaults to 0, which no day of the year matches.
        if (DateTime.Now.DayOfYear != PlayerPrefs.GetInt("SignInTimeLast", 0))
		{
           
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoLogin");
		}

		#region 验证礼包是否购买
        // Item 9001 is marked bought when isDianxin is set with MM card id 3, or when buyo1bool is
        // stored as 0. Items 9003 and 9009 follow only if all thirteen listed items are already
        // purchased.
        if ((isDianxin && MM.GetMSICardID() == 3) || PlayerPrefs.GetInt("buyo1bool", 1) == 0)
        {
            MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9001).Count = 1;
            MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9001).Purchased = true;
            if (CheckGiftBuy(new int[] { 7, 13, 4221, 4220, 4219, 4305, 4303, 4301, 4003, 4007, 4008, 4503, 4101 }) == true)
            {
                MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9003).Count = 1;
                MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9003).Purchased = true;
                MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9009).Purchased = true;
            }
        }
		#endregion

		// The shop reads below run 1.5 seconds after Start and only feed a debug log.
		yield return new WaitForSeconds(1.5f);

            bool isbuyhyhookloginx = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(1).SDKBuy;
            string csnumloginx = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(1).SDKID;
            bool isbuyhyhookloginx11 = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(11).SDKBuy;
            string csnumloginx11 = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(11).SDKID;

            Debuger.Log((csnumloginx == null) + csnumloginx11 + " " + false + isbuyhyhookloginx11);
	}
	/// <summary>
	/// 设置按钮
	/// </summary>
	public GUI3DButton setting_btn;
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		GUI3DPopupManager.Instance.ShowPopup("Setting");
	}

	/// <summary>
	/// 弹框关闭事件
	/// </summary>
	/// <param name="result"></param>
	void OnCloseSign(GUI3DPopupManager.PopupResult result)
	{
		UnityEngine.Debug.Log("关闭签到框 " + result);
	}

	void OnCloseBuyPopup(GUI3DPopupManager.PopupResult result)
	{
		UnityEngine.Debug.Log("关闭礼包弹框 " + result);
	}

	void Update()
	{
		// F5 plays a star sound from whichever sound list is active, checking the in-game list
		// first.
		if (Input.GetKeyDown(KeyCode.F5))
		{
           
            if (MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListInGame"))
			{
				Debug.Log(14 + ":InGame");
				MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_STAR2_01);
			}
			else if (MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListMenu"))
			{
				Debug.Log(7 + ":Menu");
				MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdMenu>(SndIdMenu.SND_MENU_STAR2_01);
			}
		}
		if (Input.GetKeyDown(KeyCode.F6))
		{
			Color color = new Color(0.0745f, 0.4274f, 0.7725f, 0.7f);
			GUI3DGlobalParameters.Instance.TintNonPopupMaterials(color);
		}
		if (Input.GetKeyDown(KeyCode.F7))
		{
			GUI3DGlobalParameters.Instance.UntintNonPopupMaterials();
		}
		if (Input.GetKeyDown(KeyCode.F9))
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoLogin");
		}

        // O wipes all PlayerPrefs, including the SignInTimeLast and buyo1bool values that Start
        // reads.
        if (Input.GetKeyDown(KeyCode.O))
        {
            UnityEngine.PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Debug.Log("删除本地保存");
        }

		buttonEscape = (Input.GetKeyDown(KeyCode.Escape));
        buttonEscape |= (MonoBehaviorSingleton<MogaInput>.Instance.IsConnected() && MonoBehaviorSingleton<MogaInput>.Instance.GetButtonBDown());
        // The exit prompt is offered only in the main menu state while no popup is open.
        if (MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == Loader.GetMainMenuLevelName() && buttonEscape && GUI3DPopupManager.Instance.CurrentPopup == null)
		{
			// When MM.GetExitType returns false, MM handles the exit itself. Otherwise the
			// ExitGame popup opens with OnClose as its callback.
			if (!MM.GetExitType(this.gameObject.name))//第三方自己方法
			{
				MM.exitGame(this.gameObject.name);
				Debug.Log("第三方自定义：退出游戏");
			}
			else//unity 游戏通用方式
			{
				GUI3DPopupManager.Instance.ShowPopup("ExitGame", "确定要退出游戏吗?", "退出", OnClose);
				Debug.Log("unity游戏通用：退出游戏");
			}
			
		}
	}

    public void OnClose(GUI3DPopupManager.PopupResult res)
    {
        // Any result other than DONE leaves the game running.
        if (res == GUI3DPopupManager.PopupResult.DONE)
        {
            MM.onEvent("tuichu", string.Empty, string.Empty, string.Empty, string.Empty);
            Application.Quit();
        }

    }

    void OnEnable()
    {
        Daily_Mission_RewardInfo mission_Info;
        // Without a MissionAchieveManager instance or a current reward, the labels keep their
        // previous text.
        if (MissionAchieveManager.Instance)
        {
            mission_Info = MissionAchieveManager.Instance.GetCurrentDailyMissionReward();
        }
        else
        {
            return;
        }

        if (mission_Info != null)
        {
            ItemInfo itemInfo = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(mission_Info.Mission_Reward_Id);
            int currIntNumber = MissionAchieveManager.Instance.DailyMissionPoints;
            // Shows current daily points over the points needed, for example "3/10 兑换".
            missionPoints.Text = currIntNumber + "/" + mission_Info.Mission_Reward_Need_Points + " 兑换";


            if (itemInfo != null)
            {
                // The avatar is refreshed only when the reward id maps to a shop item, with
                // ObjectSize zeroed before RefreshMaterial.
                missionAvatar.ObjectSize = Vector2.zero;
                missionAvatar.RefreshMaterial(itemInfo.PictureGroup, itemInfo.PictureName);
                nameAvatar.Text = "嗨~我是" + itemInfo.Name;
            }
        }
    }

    public GUI3DObject missionAvatar;
    public GUI3DText nameAvatar;
    public GUI3DText missionPoints;
}
