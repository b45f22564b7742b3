/*
 * Drives one daily-mission row. It shows the mission's description, progress, skip price and point
 * digits, and reacts to the row's receive and skip buttons. SetMissionData(Daily_MissionInfo)
 * fetches the RtnInfo from TranslatorText and the private overload draws the text and bar and
 * picks which button to show. Receiving adds the mission's points and then either raises its level
 * or removes it. The row then keeps the same mission or takes a random low-level one that no row
 * of MissionShowManager.missionAll shows. Skipping costs soft cash. When the player is short, a
 * popup offers a coin pack sized by the shortfall, and PopCall either opens the shop or starts a
 * purchase.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissionSetData : MonoBehaviour {

	/// <summary>
	/// Current mission of this row; Getnext compares every row's dataMission to avoid showing one
	/// mission twice.
	/// </summary>
	public Daily_MissionInfo dataMission;
	RtnInfo rtnData;

	public GUI3DText Mission_Description;
	public GUI3DText Mission_Progress;
	public GUI3DText Mission_SkipPrice; 

	public GUI3DProgressBar bar;

	public GUI3DButton receive_Btn;
	public GUI3DButton skip_Btn;

	public GUI3DObject[] MissionPoints;
	static Dictionary<string,int> hv ;

	void Awake()
	{
		// Both buttons share OnRelease, which tells them apart by GameObject name.
		receive_Btn.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(OnRelease); 
		skip_Btn.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(OnRelease); 
	}
	public void SetDefaultVaule()
	{
		// Placeholder row: 0 of 150 progress shows the skip button, and one point is displayed.
		Mission_Description.Text = "空";
		SetMissionData("无", 0, 150);
		SetImageByNum(1);
	}

	public void SetMissionData(Daily_MissionInfo data)
	{		
		Debug.Log("设置任务");
		this.dataMission = data;
		rtnData = TranslatorText.GetDatasByPara(data);
	    // The placeholder is replaced before the isPass override, so the text keeps the real
	    // target.
	    string temp = rtnData.depict.Replace("{amount}", rtnData.numTarget.ToString());

		// A passed mission is measured against a target of 1, so any progress of 1 or more fills
		// the bar and shows the receive button.
		if(rtnData.isPass)
		{
			rtnData.numTarget = 1;
		}

		SetMissionData(temp , rtnData.numData, rtnData.numTarget);
		Mission_SkipPrice.Text = rtnData.price.ToString();
		SetImageByNum( rtnData.point );
	}
	void SetMissionData(string Description, float stageNum, float totalNum)
	{
		// Clamping caps progress at the total, for example 7 of 5 becomes 5 of 5, so the ratio is
		// exactly 1 once the target is met.
		stageNum = Mathf.Clamp(stageNum, 0, totalNum);

		float s1 = stageNum / totalNum;
		Mission_Description.transform.localPosition = new Vector3(30,15,-2);
		Mission_Description.Text = Description;
		Mission_Progress.Text = (int)stageNum + "/" + totalNum;
		bar.Progress = Mathf.Clamp((int)(s1 * 100), 0,100);


		// Receive is shown only at full progress; otherwise the row offers skip.
		if (s1== 1) {
			receive_Btn.gameObject.SetActive(true);
			skip_Btn.gameObject.SetActive(false);
		}else{
			receive_Btn.gameObject.SetActive(false);
			skip_Btn.gameObject.SetActive(true);
		}
	}

	public void SetImageByNum(int num)
	{
		// Splits num into two digits: 12 gives tens 1 and ones 2, so slot 0 shows nub_1 and slot 1
		// shows nub_2. Below 10, slot 0 is hidden. Only 0..99 map to one skin per slot.
		int high = num % 10;
		int tenthousands = num / 10;

		// Slot 2 always gets the same nub_x skin.
		MissionPoints[2].RefreshMaterial("Task", "nub_x");

		if (tenthousands > 0) {
			MissionPoints[1].RefreshMaterial("Task", "nub_"+high);
			MissionPoints[0].RefreshMaterial("Task", "nub_"+tenthousands);	
			MissionPoints[0].gameObject.SetActive(true);
			
		}else
		{
			MissionPoints[1].RefreshMaterial("Task", "nub_"+high);
			MissionPoints[0].gameObject.SetActive(false);
			
		}	
	}
	/// <summary>
	/// Adds an extra handler to the receive button only; it runs alongside OnRelease.
	/// </summary>
	public void AddButtonEvent(GUI3DInteractiveObject.OnReleaseEvent releaseEvent)
	{
		receive_Btn.ReleaseEvent += releaseEvent; 
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	/// <summary>
	/// Unfinished missions below level 1. If fewer than four qualify, the limit rises to below
	/// level 2, then to below level 3. The last list is returned whatever its size.
	/// </summary>
	Daily_MissionInfo[] GetLowStar()
	{
		Daily_MissionInfo[] missionAll = MissionAchieveManager.Instance.GetNotFnishDailyMissions().ToArray();
		List<Daily_MissionInfo> datas = new List<Daily_MissionInfo>();
		foreach (Daily_MissionInfo item in missionAll)
		{
			if (TranslatorText.GetMissionLevel(item.Mission_Para) < 1)
			{
				datas.Add(item);
			}
		}
		if(datas.Count < 4)
		{
			datas.Clear();
			foreach (Daily_MissionInfo item  in missionAll)
			{
				if (TranslatorText.GetMissionLevel(item.Mission_Para) < 2)
				{
					datas.Add(item);
				}
			}
			if(datas.Count < 4)
			{
				datas.Clear();
				foreach (Daily_MissionInfo item in missionAll)
				{
					if (TranslatorText.GetMissionLevel(item.Mission_Para) < 3)
					{
						datas.Add(item);
					}
				}
				return datas.ToArray();
			}
			else {
				return datas.ToArray();
			}
		}else{
			return datas.ToArray();
		}
	}

	/// <summary>
	/// Picks at random a mission that no row already shows. If every candidate is already shown,
	/// the current mission is kept.
	/// </summary>
	Daily_MissionInfo Getnext(MissionSetData[] missionAll,  Daily_MissionInfo[] NotFnishedDailyMissions)
	{
		List<Daily_MissionInfo> free = new List<Daily_MissionInfo>();
		foreach (Daily_MissionInfo candidate in NotFnishedDailyMissions) {
			bool shown = false;
			foreach (MissionSetData row in missionAll) {
				if (row.dataMission.Equals(candidate)) shown = true;
			}
			if (!shown) free.Add(candidate);
		}
		if (free.Count == 0) return dataMission;
		NotFnishedDailyMissions = free.ToArray();
		// Random.Range with ints excludes the upper bound, so the index is always valid.
		int num =  UnityEngine.Random.Range(0, NotFnishedDailyMissions.Length);
		
		
		Daily_MissionInfo Next = NotFnishedDailyMissions[num];
		foreach (MissionSetData item in missionAll) {
			if (item.dataMission.Equals(Next)){
				return Getnext(missionAll,NotFnishedDailyMissions);
			}
		}				
		Debug.Log (Next.Mission_Para);
		return Next;
	}
	void OnRelease(GUI3DOnReleaseEvent evt)
	{
		switch (evt.Target.name)
		{
			case "Button_receive":
				Debug.Log("领取奖励" + dataMission.Mission_Para);
				// The reward is read before ClearDatasByPara runs for this mission.
				Getrewards(dataMission);
				TranslatorText.ClearDatasByPara(dataMission);
				SetMissionData(dataMission);
				TranslatorText.ClearDatasByPara(dataMission);
				MissionSetData[] missionAll = MissionShowManager.Instance.missionAll;
				Daily_MissionInfo[] NotFnishedDailyMissions = MissionAchieveManager.Instance.GetNotFnishDailyMissions().ToArray();
				
				// With more than four unfinished missions, the row can move on: a mission below
				// level 2 is raised, otherwise it is removed from the unfinished list, and the row
				// then takes a mission picked by GetLowStar and Getnext.
				if (NotFnishedDailyMissions.Length > 4)
				{
					if (TranslatorText.GetMissionLevel(dataMission.Mission_Para) < 2)
					{
						TranslatorText.AddMissionLevel(dataMission.Mission_Para);
						Debug.Log(TranslatorText.GetMissionLevel(dataMission.Mission_Para));						
						
					}
					else {
						MissionAchieveManager.Instance.RemoveFromNotFnishedMissions(dataMission.Mission_Id);
					}
					Daily_MissionInfo[] missionlowstar = GetLowStar(); 
					Daily_MissionInfo NextMission = Getnext(missionAll,missionlowstar);
					
					TranslatorText.ClearDatasByPara(NextMission);
					SetMissionData(NextMission);
				}
				else {
					// With four or fewer, the row keeps the same mission at its raised level. A
					// mission already at level 2 is removed, and the whole panel is rebuilt by
					// RefreshMissions.
					if (TranslatorText.GetMissionLevel(dataMission.Mission_Para) < 2)
					{
						TranslatorText.AddMissionLevel(dataMission.Mission_Para);
						Debug.Log(TranslatorText.GetMissionLevel(dataMission.Mission_Para));
						TranslatorText.ClearDatasByPara(dataMission);
						SetMissionData(dataMission);
					}else {
						MissionAchieveManager.Instance.RemoveFromNotFnishedMissions(dataMission.Mission_Id);
						MissionShowManager.Instance.RefreshMissions();
					}
				}			
				
				
				break;
			case "Button_skip":
				// The price is looked up again here, and the truncated value is deducted.
				if (GameDataBase<GameData>.Instance.PlayerSoftCash >= TranslatorText.GetDatasByPara(dataMission).price) {
					
					GameDataBase<GameData>.Instance.PlayerSoftCash -= (int)TranslatorText.GetDatasByPara(dataMission).price;
					Debug.Log("跳过任务" + dataMission.Mission_Para);
					MissionSetData[] missionAll1 = MissionShowManager.Instance.missionAll;
					Daily_MissionInfo[] NotFnishedDailyMissions1 = MissionAchieveManager.Instance.GetNotFnishDailyMissions().ToArray();
					
					// Skipping with more than four unfinished missions swaps the row without
					// changing the skipped mission's level.
					if (NotFnishedDailyMissions1.Length > 4)
					{
						if (TranslatorText.GetMissionLevel(dataMission.Mission_Para) < 2)
						{
							Debug.Log(TranslatorText.GetMissionLevel(dataMission.Mission_Para));
						}
						else {
						}
						Daily_MissionInfo[] missionlowstar = GetLowStar(); 
						Daily_MissionInfo NextMission = Getnext(missionAll1,missionlowstar);
						
						TranslatorText.ClearDatasByPara(NextMission);
						SetMissionData(NextMission);
					}
					else {
						if (TranslatorText.GetMissionLevel(dataMission.Mission_Para) < 2)
						{
							TranslatorText.AddMissionLevel(dataMission.Mission_Para);
							Debug.Log(TranslatorText.GetMissionLevel(dataMission.Mission_Para));
							TranslatorText.ClearDatasByPara(dataMission);
							SetMissionData(dataMission);
						}else {
							MissionAchieveManager.Instance.RemoveFromNotFnishedMissions(dataMission.Mission_Id);
							MissionShowManager.Instance.RefreshMissions();
						}
					}
					
				}
				else {
					// The shortfall selects a coin pack: up to 6000 uses coins[0], up to 15000
					// coins[1], up to 38000 coins[2], and anything more coins[3]. A shortfall of
					// 10000, for example, picks coins[1]. The shop's coins list must hold at least
					// four items.
					int daimondNum = (int)TranslatorText.GetDatasByPara(dataMission).price - GameDataBase<GameData>.Instance.PlayerSoftCash ;
					ItemInfo[] coins = Shop.Instance.GetItemsByType("coins");
					string name = "null";
					string description = "null";
					if (daimondNum > 0 && daimondNum <= 6000) {
						name = coins[0].Name;
						description = coins[0].Description;
					}else if (daimondNum <= 15000) {
						name = coins[1].Name;
						description = coins[1].Description;
					}else if (daimondNum <= 38000) {
						name = coins[2].Name;
						description = coins[2].Description;
					}else {
						name = coins[3].Name;
						description = coins[3].Description;
					}
					// One popup names the pack and its price; the other only warns. Both report
					// back to PopCall.
					if(MM.GetEnoughMoneyType()){
						GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn", "您的金币不足,是否花费 " + description + "元 购买" + name + "？", PopCall);
					}else {
						GUI3DPopupManager.Instance.ShowPopup("NormalWarn", "您当前金币不足,请立即前往充值!", PopCall);	
					}
				}
				break;
			default:
				break;
		}
	}
		void PopCall(GUI3DPopupManager.PopupResult result)
	{
		// Only a Success result acts. If MM.GetEnoughMoneyType is false the shop opens; otherwise
		// the purchase path runs.
		if (result == GUI3DPopupManager.PopupResult.Success)
		{
			if (!MM.GetEnoughMoneyType())
			{
				GUI3DManager.Instance.ExecuteTransition("GoShop");			
				return;
			}else 
			{
				OnCloseNotEnoughMoney(result);			
			}
		}
	}
	void OnCloseNotEnoughMoney (GUI3DPopupManager.PopupResult result)
	{
		Debug.Log("关闭钻石不足" + TranslatorText.GetDatasByPara(dataMission).price +"/"+GameDataBase<GameData>.Instance.PlayerSoftCash);
		
		// Unsubscribes itself first, so it runs once if it was also registered on
		// MissionMonthDayManager.CallBackEvent.
		MissionMonthDayManager.Instance.CallBackEvent -= OnCloseNotEnoughMoney ;
		if (result == GUI3DPopupManager.PopupResult.Success)
		{
			bool IsPush = false;
			// The shortfall is recomputed here with the same tiers as the popup, so the pack
			// bought matches the one offered. Tier 0 reports event pushshop20, and the others
			// report pushshop288.
			int daimondNum = (int)TranslatorText.GetDatasByPara(dataMission).price - GameDataBase<GameData>.Instance.PlayerSoftCash ;
			Debug.Log("需购买：：" + daimondNum);
			
			ItemInfo[] coins = Shop.Instance.GetItemsByType("coins");
			if (daimondNum > 0 && daimondNum <= 6000) {
				Debuger.Log("弹出商城 ：" + coins[0].Id );
				MM.onEvent("2", "pushshop" + 20, string.Empty, string.Empty, string.Empty);
				if(Shop.Instance.Purchase(coins[0].Id)) IsPush = true;
			}else if (daimondNum <= 15000) {
				Debuger.Log("弹出商城 ：" + coins[1].Id );
				MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);
				if(Shop.Instance.Purchase(coins[1].Id)) IsPush = true;
			}else if (daimondNum <= 38000) {
				Debuger.Log("弹出商城 ：" + coins[2].Id );
				MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);
				if(Shop.Instance.Purchase(coins[2].Id)) IsPush = true;
			}else {	
				Debuger.Log("弹出商城 ：" + coins[3].Id );
				MM.onEvent("2", "pushshop" + 288, string.Empty, string.Empty, string.Empty);
				if(Shop.Instance.Purchase(coins[3].Id))IsPush = true;
			}
		}
		
		
	}
	


	/// <summary>
	/// Adds the mission's point to the daily total and updates the panel's counter text.
	/// </summary>
	void Getrewards(Daily_MissionInfo mission)
	{
		RtnInfo data = TranslatorText.GetDatasByPara(mission);
		MissionAchieveManager.Instance.DailyMissionPoints = MissionAchieveManager.Instance.DailyMissionPoints + data.point;
		MissionShowManager.Instance.missionPointNum.Text = MissionAchieveManager.Instance.DailyMissionPoints.ToString();
	}
}
