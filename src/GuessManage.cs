/*
 * Runs a guessing round over four entrants named Guess1 to Guess4. It shuffles their order and
 * draws the chosen entrant's finishing place, with weights that depend on whether this is the
 * day's free guess. It then moves the chosen entrant into that place, reskins the podium and
 * starts a screen transition. One second later it draws and grants a reward whose odds depend on
 * the place, and shows the reward text. GuessButton sets selectName and isFirst before calling
 * StartGuess, and the date stamp it saves decides isFirst at the next Awake.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;

public class GuessManage : MonoBehaviour
{
	/// <summary>
	/// Set by the last instance to run Awake; GuessButton reaches the round through it.
	/// </summary>
	public static GuessManage Instance;
	public GameObject SendMessage;
	public GUI3DText txtRank;
	public GUI3DText txtReward;
	public string selectName;
	public int selectID;
	public int ranking;
	/// <summary>
	/// Entrant names in finishing order after a round; index 0 is first place.
	/// </summary>
	public string[] rankAllname = { "Guess1", "Guess2", "Guess3","Guess4" };
	/// <summary>
	/// The entrant numbers of rankAllname, in the same order.
	/// </summary>
	public int[] rankAllint = new int[4];
	int[] stageValue;
	public string rewardsContent;
	public bool isFirst = true;
	public GUI3DObject[] paimingAll;
	
	/// <summary>
	/// Skin per entrant number, indexed by that number minus 1.
	/// </summary>
	public int[] AllSkisID = new int[] { 1118, 1119, 1120, 1121 };

	public event Action MoveToEvent;


	void Awake()
	{
		Instance = this;
		// isFirst is false only when today's date stamp is already stored.
		if (PlayerPrefs.GetString("GuessData", "20150101") == System.DateTime.Now.ToString("yyyyMMdd"))
		{
			isFirst = false;
		}
		else
		{
			isFirst = true;
		}
		txtRank.Text = "您选择的选手获得了第 4名";
	}

	public void StartGuess()
	{
		RoleRanking();
	}

	/// <summary>
	/// 人物排名
	/// </summary>
	private void RoleRanking()
	{
		Debug.Log("开始人物排名");
		// The place is drawn as 0 to 99 against cumulative limits. For the free guess, {2,20,50}
		// gives place 1 for 0–1 (2%), place 2 for 2–19 (18%), place 3 for 20–49 (30%) and place 4
		// otherwise (50%). Paid guesses use {10,30,60}, which gives 10%, 20%, 30% and 40%.
		int rateRank = UnityEngine.Random.Range (0, 100);
		int[] probability = { 2, 20, 50 };
		if(!isFirst)	probability = new int[] { 10, 30, 60 };

		//先随机 再换位置
		for (int i = 0; i < 4; i++)
		{
			string temp = rankAllname[i];
			
			// Each slot is swapped with a random slot from 0 to 3, possibly itself.
			int temp1 = UnityEngine.Random.Range(0, 4);
			
			rankAllname[i] = rankAllname[temp1];
			
			rankAllname[temp1] = temp;
		}
		
		if (rateRank < probability[0]) ranking = 1;
		else if (rateRank < probability[1]) ranking = 2;
		else if (rateRank < probability[2]) ranking = 3;
		else ranking = 4;
		
		//换数组位置 选中的选出排第几就跑到相应的位置
		for(int i=0; i<4; i++)
		{
			// Swaps the chosen entrant into slot ranking-1; once it is there, the i != ranking-1
			// test stops further moves. For example, the chosen entrant in slot 0 with ranking 3
			// is swapped with slot 2, and nothing else changes.
			if(rankAllname[i] == selectName&&i!=ranking -1)
			{
				Debug.Log(i+rankAllname[i]+" **** "+ranking+"###################");
				rankAllname[i] = rankAllname[ranking - 1];
				rankAllname[ranking -1] = selectName;
			}
		}
		rankAllint = new int[4];
		// Fills rankAllint with entrant numbers. The three RefreshMaterial calls after this loop
		// reskin only the first three places; "Guess2" in first place takes AllSkisID[1], which is
		// 1119.
		for(int i=0;i<4;i++)
		{
			rankAllint[i] = CutStr(rankAllname[i]);
		}

		//这里改需要跑起来的车的颜色
		paimingAll[0].RefreshMaterial((GUI3DSkinType)AllSkisID[CutStr(rankAllname[0]) - 1]);
		paimingAll[1].RefreshMaterial((GUI3DSkinType)AllSkisID[CutStr(rankAllname[1]) - 1]);
		paimingAll[2].RefreshMaterial((GUI3DSkinType)AllSkisID[CutStr(rankAllname[2]) - 1]);

		OnSetProbality();

		// The transition runs while the reward waits on the Invoke queued in OnSetProbality.
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoGuess_two", new GUI3DTransitionManager.OnTransitionExecEnd(OnTransitionExecEnds), false);
	}
	
	void OnTransitionExecEnds(bool res)
	{
		Debug.Log("回调 ：" + res);
	}
	/// <summary>
	/// 排相应的位置给奖品概率
	/// </summary>
	private void OnSetProbality()
	{
		// Sets the place text and the cumulative reward limits used by OnSetRewards. Place 4 gets
		// all zeros, so every draw falls through to the last band.
		switch (ranking)
		{
			case 1:
				txtRank.Text = "恭喜您选择的选手获得了第 1名";
				stageValue = new int[] { 20, 45, 70, 90 };
				break;
			case 2:
				txtRank.Text = "恭喜您选择的选手获得了第 2名";
				stageValue = new int[] { 25, 45, 70, 90 };
				break;
			case 3:
				txtRank.Text = "恭喜您选择的选手获得了第 3名";
				stageValue = new int[] { 25, 50, 70, 80 };
				break;
			case 4:
				txtRank.Text = "恭喜您选择的选手获得了第 4名";
				stageValue = new int[] { 0, 0, 0, 0 };
				break;
			default:
				break;
		}
		Debug.Log("设置文本*************************");

		// OnSetRewards runs one second later, called by name through Invoke.
		Invoke("OnSetRewards",1);
	}
	
	/// <summary>
	/// 给相应的奖励
	/// </summary>
	void OnSetRewards()
	{
		Debug.Log("设置奖励*****************");
		rewardsContent = string.Empty;
		int[] proba = stageValue;
		// showProba, from 0 to 99, picks the first band whose limit exceeds it. For place 2 with
		// {25,45,70,90}: 0–24 is band one, 25–44 band two, 45–69 band three, 70–89 band four and
		// 90–99 band five.
		int showProba = UnityEngine.Random.Range(0, 100);
		if (showProba < proba[0])
		{
			switch (ranking)
			{
				case 1:
					rewardsContent = "三叶草*2";
					// Item rewards raise the shop item's Count and pass the new count, with its
					// upgrades, to PurchaseItem.
					ItemInfo tempClover = Shop.Instance.GetItem(205);
					tempClover.Count += 2;
					GameDataBase<GameData>.Instance.PurchaseItem(205, tempClover.Upgrades, tempClover.Count);
					break;
				case 2:
					rewardsContent = "护盾*1";
					ItemInfo tempShield = Shop.Instance.GetItem(200);
					tempShield.Count += 1;
					GameDataBase<GameData>.Instance.PurchaseItem(200, tempShield.Upgrades, tempShield.Count);
					break;
				case 3:
					rewardsContent = "冲刺*1";
					ItemInfo tempJet = Shop.Instance.GetItem(201);
					tempJet.Count += 1;
					GameDataBase<GameData>.Instance.PurchaseItem(201, tempJet.Upgrades, tempJet.Count);
					break;
				default:
					break;
			}
			
		}
		else if (showProba < proba[1])
		{
			switch (ranking)
			{
				case 1:
					rewardsContent = "冲刺*2";
					ItemInfo temp = Shop.Instance.GetItem(201);
					temp.Count += 2;
					GameDataBase<GameData>.Instance.PurchaseItem(201, temp.Upgrades, temp.Count);
					break;
				case 2:
					rewardsContent = "四叶草*1";
					ItemInfo temp1 = Shop.Instance.GetItem(205);
					temp1.Count += 1;
					GameDataBase<GameData>.Instance.PurchaseItem(205, temp1.Upgrades, temp1.Count);
					break;
				case 3:
					rewardsContent = "1100金币";
					GameDataBase<GameData>.Instance.PlayerSoftCash += 1100;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				default:
					break;
			}
			
		}
		else if (showProba < proba[2])
		{
			switch (ranking)
			{
				case 1:
					rewardsContent = "2500金币";
					GameDataBase<GameData>.Instance.PlayerSoftCash += 2500;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				case 2:
					rewardsContent = "1500金币";
					GameDataBase<GameData>.Instance.PlayerSoftCash += 1500;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				case 3:
					rewardsContent = "2钻石";
					GameDataBase<GameData>.Instance.PlayerHardCash += 2;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				default:
					break;
			}
		}
		else if (showProba < proba[3])
		{
			switch (ranking)
			{
				case 1:
					rewardsContent = "5钻石";
					GameDataBase<GameData>.Instance.PlayerHardCash += 5;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				case 2:
					rewardsContent = "3钻石";
					GameDataBase<GameData>.Instance.PlayerHardCash += 3;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				case 3:
					rewardsContent = "5钻石";
					GameDataBase<GameData>.Instance.PlayerHardCash += 5;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				default:
					break;
			}
		}
		else if (showProba < 100)
		{
			switch (ranking)
			{
				case 1:
					rewardsContent = "12钻石";
					GameDataBase<GameData>.Instance.PlayerHardCash += 12;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				case 2:
					rewardsContent = "7钻石";
					GameDataBase<GameData>.Instance.PlayerHardCash += 7;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				case 3:
					rewardsContent = "666金币";
					GameDataBase<GameData>.Instance.PlayerSoftCash += 666;
					GameDataBase<GameData>.Instance.Save(true);
					PlayerPrefsWrapper.Save();
					break;
				default:
					break;
			}
		}
		// No band has a case for place 4, so its reward comes only from this block: 500 soft cash.
		if (ranking == 4)
		{
			rewardsContent = "500金币";
			GameDataBase<GameData>.Instance.PlayerSoftCash += 500;
			GameDataBase<GameData>.Instance.Save(true);
			PlayerPrefsWrapper.Save();
		}

		// An empty text means no reward was granted, so the reward label is hidden.
		if (rewardsContent != null && rewardsContent != string.Empty )
		{
			txtReward.gameObject.SetActive(true);
			txtReward.SetVisible(true);
			txtReward.Text = "您获得" + rewardsContent;
		}
		else
		{
			txtReward.SetVisible(false);
		}
	}

	/// <summary>
	/// 截取最后一位
	/// </summary>
	private int CutStr(string str, int Bits = 1)
	{
		// With the default Bits of 1, this parses the last character, so "Guess4" gives 4.
		return int.Parse(str.Substring(str.Length - 1, Bits));
	}
}
