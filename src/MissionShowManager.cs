/*
 * Runs the daily-mission screen. MissionData binds one mission row's texts, progress bar, buttons
 * and point icons. MissionShowManager fills the rows, shows a countdown to the weekly reset, and
 * trades mission points for characters or coins. When the component is enabled, it decides from
 * the day of year whether to take fresh unfinished missions from MissionAchieveManager or restore
 * the four missions saved in static fields by the last OnDisable. All point balances are read from
 * and written to MissionAchieveManager.Instance.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionData
{
	public GUI3DText Mission_Description;
	public GUI3DText Mission_Progress;
	public GUI3DText Mission_SkipPrice;
	public GUI3DProgressBar bar;//进度条模块
	public GUI3DButton receive_Btn;//领取奖励按钮
	public GUI3DButton skip_Btn;//跳过按钮
	public GUI3DObject[] MissionPoints;//任务完成点数表示

	/// <summary>
	/// Fills a row from raw counts; the receive button appears only when the progress reaches
	/// exactly 1.
	/// </summary>
	public void SetMissionData(string Description, float stageNum, float totalNum)
	{
		//处理下
		stageNum = Mathf.Clamp(stageNum, 0, totalNum);

		//任务描述
		Mission_Description.Text = Description;

		//计算进度
		float progress = stageNum / totalNum;
		//显示进度
		Mission_Progress.Text = stageNum + "/" + totalNum;
		// The progress bar takes an integer percentage, e.g. 2 of 5 gives 0.4 and a value of 40.
		bar.Progress = (int)(progress * 100);

		if (progress == 1)
		{
			//显示“领取”按钮
			receive_Btn.gameObject.SetActive(true);
			skip_Btn.gameObject.SetActive(false);
		}
		else
		{
			//隐藏“领取”按钮
			receive_Btn.gameObject.SetActive(false);
			skip_Btn.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 根据每日任务显示任务描述
	/// </summary>
	public void SetMissionData(Daily_MissionInfo mission)
	{
		RtnInfo info = TranslatorText.GetDatasByPara(mission);
		// The translated description is a format string, and the mission's parameter value fills
		// its placeholder.
		Mission_Description.Text = string.Format(info.depict, mission.mission_para_value_au);
		Mission_SkipPrice.Text = string.Empty;
	}

	/// <summary>
	/// 成就点表示
	/// </summary>
	public void SetImageByNum(int num)
	{
		// Integer division sorts the count into tens, e.g. 15 gives 1 and refreshes icons 1 and 2,
		// while 7 gives 0 and refreshes only icon 1. MissionPoints needs at least three entries
		// when num is 10 or more.
		int sw = num / 10;

		MissionPoints[0].RefreshMaterial(string.Empty, string.Empty);
		if (sw > 0)
		{
			MissionPoints[1].RefreshMaterial(string.Empty, string.Empty);
			MissionPoints[2].RefreshMaterial(string.Empty, string.Empty);
		}
		else
		{
			MissionPoints[1].RefreshMaterial(string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// 供外部添加按钮事件
	/// </summary>
	public void AddButtonEvent(GUI3DInteractiveObject.OnReleaseEvent releaseEvent)
	{
		// Only the receive button is wired here; the skip button gets no handler from this method.
		receive_Btn.ReleaseEvent += releaseEvent;
	}
}

public class MissionShowManager : MonoBehaviour
{
	public static MissionShowManager Instance;

	public MissionData[] missions;
	public GUI3DObject[] avatarSkill;
	public GUI3DObject avatarIcon;
	public GUI3DText avatarName;
	public GUI3DText avatarExchangePrice;
	public GUI3DObject jingqingqidai;
	public GUI3DButton AvatarExchange_Btn;
	public GUI3DButton CoinExchange_Btn;
	public GUI3DText missionPointNum;
	public GUI3DText remainTime;
	public GUI3DText coinNum;
	public GUI3DText starPrice;

	public MissionSetData prefab;
	public Transform parent;
	public MissionSetData[] missionAll;

	/// <summary>
	/// Copied from MissionAchieveManager in OnEnable; the countdown in UpdateTime counts toward
	/// seven days after this time.
	/// </summary>
	private DateTime PreWeak;//上一次清除任务的时间
	private TimeSpan ts;
	/// <summary>
	/// Set by RefreshAvatar to the current reward item; the exchange button does nothing while it
	/// is null.
	/// </summary>
	private ItemInfo itemNow;

	void Awake()
	{
		Instance = this;

		AvatarExchange_Btn.ReleaseEvent += OnRelease;
		CoinExchange_Btn.ReleaseEvent += OnRelease;
		AddMissionObj();
	}

	void AddMissionObj()
	{
		// Rows are collected from child components, not from the missions array, and are laid out
		// top to bottom.
		missionAll = GetComponentsInChildren<MissionSetData>();
		for (int i = 0; i < missionAll.Length; i++)
		{
			missionAll[i].SetDefaultVaule();
			missionAll[i].name = "Mission_" + i;
			// Rows sit 115 units apart: y is 175, 60, -55 and -170 for rows 0 to 3.
			missionAll[i].transform.localPosition = new Vector3(-205f, (175 - 115 * i), -1);
		}
	}

	/// <summary>
	/// 刷新每日任务
	/// </summary>
	public void RefreshMissions()
	{
		// Rows beyond the number of unfinished missions are hidden, so fewer missions leave empty
		// slots out of view.
		Daily_MissionInfo[] dailyMissions = MissionAchieveManager.Instance.GetNotFnishDailyMissions().ToArray();
		int num = dailyMissions.Length;
		for (int i = 0; i < missionAll.Length; i++)
		{
			if (i < num)
			{
				missionAll[i].gameObject.SetActive(true);
				missionAll[i].SetMissionData(dailyMissions[i]);
			}
			else
			{
				missionAll[i].gameObject.SetActive(false);
			}
		}
	}

	void OnDisable()
	{
		// Stops the once-per-second countdown started in OnEnable while the screen is hidden.
		CancelInvoke("UpdateTime");

		for (int i = 0; i < missionAll.Length; i++)
		{
			// Stores the data of the first four rows in static fields so that RecoverMissions can
			// restore them. This needs at least four rows whenever any exist.
			first = missionAll[0].dataMission;
			second = missionAll[1].dataMission;
			third = missionAll[2].dataMission;
			four = missionAll[3].dataMission;
		}
	}

	public static Daily_MissionInfo first;
	public static Daily_MissionInfo second;
	public static Daily_MissionInfo third;
	public static Daily_MissionInfo four;

	/// <summary>
	/// 显示下一次任务的刷新时间
	/// </summary>
	private void UpdateTime()
	{

		// Before the reset the difference is negative, hence the Abs calls. For example, a reset 3
		// days and 19 hours away gives Days = -3, which is shown as "3天". Under one day, hours,
		// minutes and seconds are shown.
		ts = DateTime.Now.Subtract(PreWeak.AddDays(7));
		if (Math.Abs(ts.Days) > 0)
		{
			remainTime.Text = Math.Abs(ts.Days) + "天";
		}
		else
		{
			remainTime.Text = Math.Abs(ts.Hours) + ":" + Math.Abs(ts.Minutes) + ":" + Math.Abs(ts.Seconds);
		}
	}

	/// <summary>
	/// 判断是否需要重置
	/// </summary>
	bool IsRecoverMission()
	{
		bool isRecover = false;
		int lastday = MissionAchieveManager.Instance.PreWeak.DayOfYear;
		int currentday = DateTime.Now.DayOfYear;
		Debug.LogError(PlayerPrefs.HasKey("lastdayofyear") + ":" + currentday + " > " + lastday);
		// A fresh list is used unless today's day of year is smaller than the stored one, e.g. a
		// stored day 360 and a current day 5 after the year wraps.
		if (currentday >= lastday)
		{
			PlayerPrefs.SetInt("lastdayofyear", DateTime.Now.DayOfYear);
			isRecover = false;
		}
		else
		{
			isRecover = true;
		}

		return isRecover;
	}

	/// <summary>
	/// 还原上一次记录的任务
	/// </summary>
	void RecoverMissions()
	{
		Debug.LogError((first == null) + ";" + (second == null) + ";" + (third == null) + ";" + (four == null));
		// The rows are filled from the saved statics, which must have been set by an earlier
		// OnDisable.
		missionAll[0].SetMissionData(first);
		missionAll[1].SetMissionData(second);
		missionAll[2].SetMissionData(third);
		missionAll[3].SetMissionData(four);
	}

	void OnEnable()
	{
		if (MissionAchieveManager.Instance)
		{
			missionPointNum.Text = MissionAchieveManager.Instance.DailyMissionPoints.ToString();
		}
		else
		{
			Debug.Log("缺少MissionAchieveManager单例");
			missionPointNum.Text = "0";
		}
		RefreshAvatar();
		// The avatar is refreshed first, and PreWeak is copied before the repeating countdown
		// starts, so UpdateTime never reads an unset date.
		if (!IsRecoverMission())
		{
			RefreshMissions();
		}
		else
		{
			RecoverMissions();
		}
		PreWeak = MissionAchieveManager.Instance.PreWeak;
		InvokeRepeating("UpdateTime", 0, 1);
	}

	//响应按钮按下事件
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		switch (evt.Target.name)
		{
		case "Exchange_Btn":
			Debug.Log(avatarExchangePrice.Text + "star兑换角色");
			// The price is parsed from the label text that RefreshAvatar set from the reward's
			// needed points, so the label must hold an integer.
			int price = int.Parse(avatarExchangePrice.Text);
			if (itemNow == null)
			{
				break;
			}
			if (MissionAchieveManager.Instance.DailyMissionPoints >= price)
			{
				MissionAchieveManager.Instance.DailyMissionPoints -= price;
				// Moving the reward index forward makes the next RefreshAvatar show the following
				// reward, or the placeholder when none is left.
				MissionAchieveManager.Instance.currentDaily_mission_rewardNo++;
				itemNow.Purchased = true;
				GameDataBase<GameData>.Instance.PurchaseItem(itemNow.Id, itemNow.Upgrades, itemNow.Count);
				//刷新UI
				missionPointNum.Text = MissionAchieveManager.Instance.DailyMissionPoints.ToString();
				RefreshAvatar();
			}
			else
			{
				GUI3DPopupManager.Instance.ShowPopup("StrengthWarn", "任务点数不足，赶快去完成更多的任务吧!");
			}
			break;
		case "CoinExchange_Btn":
			print("star兑换金币");
			// A fixed rate: 10 mission points buy 10000 coins, and the game data is saved straight
			// away.
			int _priceStar = 10;
			int _priceCoin = 10000;
			if (MissionAchieveManager.Instance.DailyMissionPoints >= _priceStar)
			{
				MissionAchieveManager.Instance.DailyMissionPoints -= _priceStar;
				missionPointNum.Text = MissionAchieveManager.Instance.DailyMissionPoints.ToString();
				GameDataBase<GameData>.Instance.PlayerSoftCash += _priceCoin;
				GameDataBase<GameData>.Instance.Save();
			}
			else
			{
				GUI3DPopupManager.Instance.ShowPopup("StrengthWarn", "任务点数不足，赶快去完成更多的任务吧!");
			}
			break;
		}
	}

	private void RefreshAvatar()
	{
		if (MissionAchieveManager.Instance == null)
		{
			Debug.Log("缺失MissionAchieveManager脚本单例");
			return;
		}
		Daily_Mission_RewardInfo reward = MissionAchieveManager.Instance.GetCurrentDailyMissionReward();
		if (reward != null)
		{
			// The price label's parent is shown and the "coming soon" object is hidden while a
			// reward exists.
			avatarExchangePrice.transform.parent.gameObject.SetActive(true);
			jingqingqidai.gameObject.SetActive(false);

			avatarExchangePrice.Text = reward.Mission_Reward_Need_Points;
			ItemInfo item = Shop.Instance.GetItem(reward.Mission_Reward_Id);
			itemNow = item;
			if (item != null)
			{
				avatarName.Text = item.Name;
				avatarIcon.ObjectSize = Vector2.zero;
				avatarIcon.RefreshMaterial(item.PictureGroup, item.PictureName);

				// Each of the four skill slots is shown only when its picture name is set. If the
				// skill group is empty, all slots keep their previous state. avatarSkill needs
				// four entries.
				if (!string.IsNullOrEmpty(item.SkillPictureGroup))
				{
					if (!string.IsNullOrEmpty(item.SkillPictureName1))
					{
						avatarSkill[0].RefreshMaterial(item.SkillPictureGroup, item.SkillPictureName1);
						avatarSkill[0].transform.parent.gameObject.SetActive(true);
					}
					else
					{
						avatarSkill[0].transform.parent.gameObject.SetActive(false);
					}

					if (!string.IsNullOrEmpty(item.SkillPictureName2))
					{
						avatarSkill[1].RefreshMaterial(item.SkillPictureGroup, item.SkillPictureName2);
						avatarSkill[1].transform.parent.gameObject.SetActive(true);
					}
					else
					{
						avatarSkill[1].transform.parent.gameObject.SetActive(false);
					}

					if (!string.IsNullOrEmpty(item.SkillPictureName3))
					{
						avatarSkill[2].RefreshMaterial(item.SkillPictureGroup, item.SkillPictureName3);
						avatarSkill[2].transform.parent.gameObject.SetActive(true);
					}
					else
					{
						avatarSkill[2].transform.parent.gameObject.SetActive(false);
					}

					if (!string.IsNullOrEmpty(item.SkillPictureName4))
					{
						avatarSkill[3].RefreshMaterial(item.SkillPictureGroup, item.SkillPictureName4);
						avatarSkill[3].transform.parent.gameObject.SetActive(true);
					}
					else
					{
						avatarSkill[3].transform.parent.gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			avatarExchangePrice.transform.parent.gameObject.SetActive(false);
			// With no reward left, a blurred placeholder titled "神秘角色" is shown and every skill
			// slot is hidden.
			avatarName.Text = "神秘角色";
			avatarIcon.ObjectSize = Vector2.zero;
			avatarIcon.RefreshMaterial(GUI3DSkinType.SmallMohuBack);
			jingqingqidai.gameObject.SetActive(true);
			for (int i = 0; i < avatarSkill.Length; i++)
			{
				avatarSkill[i].transform.parent.gameObject.SetActive(false);
			}
		}
	}
}
