/*
 * Drives a 30-day login reward calendar. From a saved login count it marks days as claimed,
 * current or future. On the first visit of a calendar day it grants that day's reward, shows a
 * popup naming it with the days left to the next item reward, and saves the new count and date.
 * AllTexts and AllRewards are parallel arrays indexed by day minus one. AllRewards holds an item
 * ID on days 2, 5, 15 and 30, a diamond count when the value is below 10, and a coin amount
 * otherwise.
 */
using UnityEngine;

public class LogIn : MonoBehaviour
{

	public Transform Root_yiling;
	public Transform Root_jiangli;
	public Transform xuanzhong;
	public GameObject jiangli_;	//道具图为空时 就不显示
	/// <summary>
	/// Number of days already claimed, which is also the zero-based index of the day to claim next.
	/// </summary>
	private int LoginCount;
	public GUI3DObject[] yilings;
	public GUI3DObject[] jianglis;
	public GUI3DText[] jinbis;
	public static LogIn single;

	//奖品文字信息
	public GUI3DText info_Txt;

	//奖品图片
	public GUI3DObject jiangli_Tu;

	//第几天奖励的文字
	private string[] AllTexts = 
    {"300金币",    //1
	"阿罗哈滑板", //2
	"1钻石",            //3
	"400金币",    //4
	"蓝色幽魂", //5  
	"1钻石",            //6
	"500金币",    //7
	"1钻石",            //8
	"600金币",    //9
	"1钻石",          //10
	"600金币",   //11
	"1钻石",          //12
	"700金币",   //13
	"1钻石",          //14
    "虹吸推进器", //15
	"700金币",   //16
	"1钻石",          //17
	"800金币",   //18
	"2钻石",          //19
	"800金币",   //20
	"2钻石",          //21
	"900金币",   //22
	"2钻石",          //23
	"900金币",   //24
	"2钻石",          //25
	"1000金币",  //26
	"2钻石",          //27
	"1000金币",  //28
	"2钻石",          //29
	"圣诞老人"}; //30

	//这第几天送的物品  金币一个数  物品写ID
	private int[] AllRewards = new int[] 
    {	300, 	//1
	4018,	//2
	1,		//3
	400,	//4
	4501,	//5
	1,		//6
	500,	//7
	1,      //8
	600,	//9
	1,		//10
	600,	//11
	1,		//12
	700,	//13
	1,		//14
	4104,	//15
	700,	//16
	1,		//17
	800,	//18
	2,		//19
	800,	//20
	2,		//21
	900,	//22
	2,		//23
	900,	//24
	2,		//25
	1000,	//26
	2,		//27
	1000,	//28
	2,		//29
	25};	//30

	void Awake()
	{

		single = this;
		
		//trfRoot
		if (Root_jiangli)
		{
			// Icons and texts are collected in hierarchy order, and Start and OnGetRewards index
			// them as days 0 to 29.
			jianglis = Root_jiangli.GetComponentsInChildren<GUI3DObject>();
			jinbis = Root_jiangli.GetComponentsInChildren<GUI3DText>();
			
			foreach (GUI3DText each in jinbis)
			{
				each.Color = Color.blue;
			}
		}

		//yiling
		if (Root_yiling)
		{
			yilings = Root_yiling.GetComponentsInChildren<GUI3DObject>();
		}
	
	}

	// Use this for initialization
	void Start() //在生成如下的界面的方法
    {
		LoginCount = PlayerPrefs.GetInt("LOGINCount", 0);
		// Slots before LoginCount show as claimed. The slot at LoginCount shows its reward and
		// gets the selection marker, placed 2 units toward negative z. Later slots show their
		// reward.
		for (int i = 0; i < 30; i++)
		{
			//领过的
			if (i < LoginCount)
			{
				yilings[i].SetVisible(true);
				jianglis[i].SetVisible(false);
			}
			else if (i == LoginCount)
			{
				yilings[i].SetVisible(false);
				jianglis[i].SetVisible(true);
				if (xuanzhong)
				{
					xuanzhong.localPosition = yilings[i].transform.localPosition - 2 * Vector3.forward;
				}
			}
			else
			{
				yilings[i].SetVisible(false);
				jianglis[i].SetVisible(true);
			}
		}
		// The first visit of a day takes that day's reward, as a yes to it.
		if (PlayerPrefs.GetString("LOGINTIME", string.Empty) != System.DateTime.Now.ToString("yyyyMMdd"))
		{
			OnGetRewards(GUI3DPopupManager.PopupResult.Yes);
		}
    }

	public void OnGetRewards(GUI3DPopupManager.PopupResult result)
	{
		Debug.Log("获取奖励"+LoginCount);
		// The day being claimed is LoginCount + 1. Item days mark the shop item as purchased.
		// Other days add the AllRewards value as hard cash when it is below 10 and as soft cash
		// otherwise: day 19 reads AllRewards[18] = 2 and adds 2 hard cash, while day 9 adds 600
		// soft cash.
		switch (LoginCount + 1)
		{
			case 2:
			case 5:
			case 15:
			case 30:
				ItemInfo item = Shop.Instance.GetItem(AllRewards[LoginCount]);
				item.Purchased = true;
				GameDataBase<GameData>.Instance.PurchaseItem(AllRewards[LoginCount], item.Upgrades, item.Count);
				break;
			default:
				if (AllRewards[LoginCount] < 10)
				{
					GameDataBase<GameData>.Instance.PlayerHardCash += AllRewards[LoginCount];
				}
				else
				{
					GameDataBase<GameData>.Instance.PlayerSoftCash += AllRewards[LoginCount];
				}

				GameDataBase<GameData>.Instance.Save(true);
				PlayerPrefsWrapper.Save();
				break;
		}


		Debug.Log("登陆天数：" + LoginCount);
		// getType is the popup icon on non-item days, chosen by which stretch before the next item
		// day LoginCount falls in.
		GUI3DSkinType getType = GUI3DSkinType.Gold;//金币
		if (LoginCount < 1)
		{
			// The text counts down to the next item day; for example, LoginCount 7 says 7 days
			// remain until AllTexts[14], the day 15 reward.
			info_Txt.Text = "恭喜获得" + AllTexts[LoginCount] + "       还有" + (1-LoginCount) + "天即可获得" + AllTexts[1];
			getType = GUI3DSkinType.Gold;
		}
		else if (LoginCount < 4)
		{
			info_Txt.Text = "恭喜获得" + AllTexts[LoginCount] + "       还有" + (4-LoginCount) + "天即可获得" + AllTexts[4];
			getType = GUI3DSkinType.BlueGhost;
		}
		else if (LoginCount < 14)
		{
			info_Txt.Text = "恭喜获得" + AllTexts[LoginCount] + "       还有" + (14-LoginCount) + "天即可获得" + AllTexts[14];
			getType = GUI3DSkinType.Jetpack;
		}
		else if (LoginCount < 29)
		{
			info_Txt.Text = "恭喜获得" + AllTexts[LoginCount] + "       还有" + (29-LoginCount) + "天即可获得" + AllTexts[29];
			getType = GUI3DSkinType.ShengDanLaoRen;
		}
		else
		{
			// From LoginCount 29 onward, no countdown text is set.
			getType = GUI3DSkinType.Status;
		}

		switch (LoginCount + 1)
		{
			case 2:
				Debug.Log("2");
				GUI3DPopupManager.Instance.ShowPopup("LogInReward", string.Empty, string.Empty, GUI3DSkinType.BlueGhost);	//滑板
				break;
			case 5:
				Debug.Log("5");
				GUI3DPopupManager.Instance.ShowPopup("LogInReward", string.Empty, string.Empty, GUI3DSkinType.Jetpack);
				break;
			case 15:
				Debug.Log("15");
				GUI3DPopupManager.Instance.ShowPopup("LogInReward", string.Empty, string.Empty, GUI3DSkinType.ShengDanLaoRen);
				break;
			case 30:
				Debug.Log("30");
				GUI3DPopupManager.Instance.ShowPopup("LogInReward", string.Empty, string.Empty);
				break;
			default:
				Debug.Log("111");
				// Status only reaches this branch at LoginCount 30 or above, and then the reward
				// picture object is hidden.
				if (getType == GUI3DSkinType.Status)
				{
					jiangli_.SetActive(false);
				}
				GUI3DPopupManager.Instance.ShowPopup("LogInReward", string.Empty, string.Empty, getType);							//金币
				break;
		}
		
		
		GiftManager.Instance.ShowGiftByID(GiftType.FreeA, false, 2);
		// Saving today's date stops Start from granting again on the same day; the count goes up
		// by one per grant.
		PlayerPrefs.SetString("LOGINTIME", System.DateTime.Now.ToString("yyyyMMdd"));
		PlayerPrefs.SetInt("LOGINCount", LoginCount + 1);
	}
}
