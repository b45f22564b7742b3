/*
 * Drives the pre-game screen: it shows the current character's picture, name and bonuses, and
 * chooses which start buttons appear based on the tutorial flag and whether characters 20 and 19
 * are owned. Every button routes to OnRelease, which dispatches on the pressed object's name. A
 * plain start checks stamina and moves on with the "GoNext" transition. The buy-and-start button
 * opens a bundle popup through ShowChaozhi, which leads to callback. A successful purchase returns
 * through PurchaseCall, which repeats the start path when pressStartGame is set and then redraws
 * the screen.
 */
using System;
using UnityEngine;

public class GameWaitManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static GameWaitManager Instance;
	public GUI3DObject avatarIcon;
	public GUI3DText avatarName;
	public GUI3DText avatarDepict;
	public GUI3DText Properties_Coin;
	public GUI3DText Properties_Score;
	public GUI3DText avatarRecord;
	public GUI3DButton btn_chaozhi;
	public GUI3DButton btn_tehui;
	public GUI3DButton btn_fuhuo;
	public GUI3DButton btn_hudun;
	private GUI3DButton btn_start;
	private GUI3DButton btn_start2;
	private GUI3DButton btn_start_buy;
	public GUI3DObject PurchasedIcon;
	public GUI3DObject Text_Zi;
	private bool pressStartGame; //用来区分玩家点击的是雪人礼包触发的游戏开始还是一般游戏的开始按钮
	/// <summary>
	/// The bundle offered by the last ShowChaozhi call; callback reads its Id to buy it or to grant
	/// a trial character.
	/// </summary>
	private ItemInfo item;

	private void Awake()
	{
		Instance = this;

		// Children are looked up by fixed names, so renaming these objects in the hierarchy breaks
		// the lookup.
		btn_start = transform.FindChild("Start_Game").GetComponent<GUI3DButton>();
		btn_start2 = transform.FindChild("Start_Game2").GetComponent<GUI3DButton>();
		btn_start_buy = transform.FindChild("BuyStart_Game").GetComponent<GUI3DButton>();
		Text_Zi = transform.FindChild("Ready_Back/Text_Zi").GetComponent<GUI3DObject>();

		// The Unity object bool check skips a missing button, so no handler is attached to it.
		if (btn_start)
		{
			btn_start.ReleaseEvent += OnRelease;
		}
		if(btn_start2){
			btn_start2.ReleaseEvent += OnRelease;
		}
		if (btn_chaozhi)
		{
			btn_chaozhi.ReleaseEvent += OnRelease;
		}
		if (btn_tehui)
		{
			btn_tehui.ReleaseEvent += OnRelease;
		}
		if (btn_fuhuo)
		{
			btn_fuhuo.ReleaseEvent += OnRelease;
		}
		if (btn_hudun)
		{
			btn_hudun.ReleaseEvent += OnRelease;
		}
		if(btn_start_buy){
			btn_start_buy.ReleaseEvent += OnRelease;
		}
	}

	void Start()
	{
	}

	void OnEnable()
	{
		Debug.Log(GameDataBase<GameData>.Instance.FailedNo + "  当前文字显示状态   :" + PlayerPrefs.GetString("GameWaitText", "Show"));
		// The key defaults to "Show", so the hint text stays visible until some other code stores
		// a different value.
		if (PlayerPrefs.GetString("GameWaitText", "Show").Equals("Show"))
		{
			Text_Zi.gameObject.SetActive(true);
		}
		else
		{
			Text_Zi.gameObject.SetActive(false);
		}

		// This local variable hides the item field, so refreshing the display never changes the
		// bundle chosen in ShowChaozhi.
		ItemInfo item = Shop.Instance.GetCurrentCharacter();
		avatarIcon.RefreshMaterial(item.PictureGroup, item.PictureName);
		avatarIcon.ObjectSize = Vector2.zero;
		avatarIcon.CreateMesh();
		avatarName.Text = item.Name;
		// The fraction is scaled to a percentage, e.g. an AddCoin_percent of 0.5 is shown as "金币
		// +50%".
		Properties_Coin.Text = "金币 +" + item.AddCoin_percent * 100f + "%";
		Properties_Score.Text = "分数 +" + item.AddScore_percent * 100f + "%";
		avatarRecord.Text = "排行:12  分数:2500";

		// Until the tutorial key exists, only Start_Game2 is shown, and the return skips the
		// ownership-based layout below.
		if(!PlayerPrefs.HasKey("HasFnishedTutorial"))
		{
			btn_start.gameObject.SetActive(false);
			btn_start2.gameObject.SetActive(true);
			btn_start_buy.gameObject.SetActive(false);

			if(Shop.Instance.HasPurchasedItem(20) && Shop.Instance.HasPurchasedItem(19))
			{
				PurchasedIcon.gameObject.SetActive(true);
			}
			else {
				PurchasedIcon.gameObject.SetActive(false);
			}
			return;
		}
		// When both characters are owned, the buy-and-start option is hidden and only Start_Game2
		// remains.
		if(Shop.Instance.HasPurchasedItem(20) && Shop.Instance.HasPurchasedItem(19)){
			btn_start2.gameObject.SetActive(true);
			btn_start_buy.gameObject.SetActive(false);
			btn_start.gameObject.SetActive(false);
			PurchasedIcon.gameObject.SetActive(true);
		}
		else{
			btn_start2.gameObject.SetActive(false);
			btn_start_buy.gameObject.SetActive(true);
			btn_start.gameObject.SetActive(true);
			PurchasedIcon.gameObject.SetActive(false);
		}
	}

	//响应按钮按下事件
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		// Buttons are told apart by GameObject name, so these case labels must match the scene
		// names exactly.
		switch (evt.Target.name)
		{
		case "btn_Chaozhi":
			Debug.Log("购买超值礼包");
			break;
		case "btn_TeHui":
			Debug.Log("购买特惠礼包");
			break;
		case "btn_FuHuo":
			Debug.Log("购买复活");
			break;
		case "btn_HuDun":
			Debug.Log("购买护盾");
			break;
		case "Start_Game2":
		case "Start_Game":
			Debug.Log("开始游戏");
			LevelDataInfo leveldatainfo = LevelsDataManager.Instance.GetLevelDataById(LevelStartPreferences.CurrentLevelSelect);
			// With endless strength on, no stamina is checked or taken; otherwise the level's
			// Strength cost is subtracted only when the player has enough.
			if (!GameDataBase<GameData>.Instance.EndlessStrength)//游戏模式为非无限体力的话开启体力条件判断
			{
				if (GameDataBase<GameData>.Instance.PlayerStrength >= leveldatainfo.Strength)
				{
					//资源扣除
					GameDataBase<GameData>.Instance.PlayerStrength -= leveldatainfo.Strength;
					//跳转下一界面
					GUI3DManager.Instance.ExecuteTransition("GoNext");
				}
				else
				{
					// If stamina is short, Call handles the popup's answer.
					GUI3DPopupManager.Instance.ShowPopup("StrengthWarn", "您的体力不足了,现在就前往体力供给站!", Call);
				}
			}
			else//开启无限体力，玩家可以自由游戏
			{
				GUI3DManager.Instance.ExecuteTransition("GoNext");
			}
			break;
		case "BuyStart_Game":
			// The flag is set before the popup so that PurchaseCall later knows it should start
			// the level after a successful buy.
			pressStartGame = true;
			ShowChaozhi();
			break;
		}
	}

	/// <summary>
	/// 随机弹出超值礼包
	/// </summary>
	void ShowChaozhi()
	{
		float num = UnityEngine.Random.Range(0f, 10f);
		bool snowUnlocked = Shop.Instance.HasPurchasedItem(20);
		bool satanUnlocked = Shop.Instance.HasPurchasedItem(19);
		// If neither character is owned, a roll above 5 out of 0–10 offers the snowman bundle
		// 9109, otherwise the devil bundle 9110. If only one is owned, the other one is offered.
		// If both are owned, no popup is shown and item keeps its earlier value.
		if (!snowUnlocked && !satanUnlocked)
		{
			//偶发弹出超值礼包
			if (num > 5f)
			{
				//弹出雪人礼包
				print("xueren");
				GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1_0", callback);
				item = Shop.Instance.GetItem(9109);
				Debug.Log("推送雪人礼包");
			}
			else
			{
				//弹出魔鬼礼包
				print("chiyan");
				GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2_0", callback);
				item = Shop.Instance.GetItem(9110);
				Debug.Log("推送恶魔礼包");
			}
		}
		else if (!snowUnlocked && satanUnlocked)
		{
			//弹出雪人礼包
			print("xueren");
			GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1_0", callback);
			item = Shop.Instance.GetItem(9109);
			Debug.Log("推送雪人礼包");
		}
		else if (snowUnlocked && !satanUnlocked)
		{
			//弹出魔鬼礼包
			print("chiyan");
			GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2_0", callback);
			item = Shop.Instance.GetItem(9110);
			Debug.Log("推送恶魔礼包");
		}
	}

	/// <summary>
	/// 弹出窗的触发角色购买方法
	/// </summary>
	/// <param name="result">状态码</param>
	private void callback(GUI3DPopupManager.PopupResult result)
	{
		if (result == GUI3DPopupManager.PopupResult.Retry)
		{
			// Retry means buy: the purchase result arrives asynchronously in PurchaseCall.
			Shop.Instance.Purchase(item.Id, PurchaseCall);

		}
		if(result == GUI3DPopupManager.PopupResult.Cancel){
			// Cancel still starts the level, and outside an active trial it grants a trial of
			// character 20 for bundle 9109 or 19 for bundle 9110.
			GUI3DManager.Instance.ExecuteTransition("GoNext", true);
			if(!Experience.IsExperience){
				if(item.Id == 9109){
					Experience.ExperienceCharacter(Shop.Instance.GetItem(20));
				}else if(item.Id == 9110){
					Experience.ExperienceCharacter(Shop.Instance.GetItem(19));
				}
			}
		}
	}

	private void Call(GUI3DPopupManager.PopupResult result)
	{
		if (result == GUI3DPopupManager.PopupResult.Retry)
		{
			// A blank release event is passed so that StaminaManager runs its own button handling.
			StaminaManager.OnRelease(new GUI3DOnReleaseEvent());
		}
	}

	/// <summary>
	/// 供NET回调计费接口的回调方法
	/// </summary>
	public void PurchaseCallOut(ShopBase<Shop>.PurchaseResult res, string str)
	{
		// Results that come in through this entry only refresh the display; clearing the flag
		// stops them from also starting a level.
		pressStartGame = false;
		PurchaseCall(res, str);
	}

	/// <summary>
	/// 购买超值礼包
	/// </summary>
	private void PurchaseCall(ShopBase<Shop>.PurchaseResult res, string str)
	{
		Debug.Log("购买超值礼包回调·························");
		// Failed or cancelled purchases fall through with no change to the screen.
		if (res == ShopBase<Shop>.PurchaseResult.Ok)
		{
			if (pressStartGame)//玩家点击的是雪人礼包触发的游戏开始
			{
				LevelDataInfo leveldatainfo = LevelsDataManager.Instance.GetLevelDataById(LevelStartPreferences.CurrentLevelSelect);
				if (!GameDataBase<GameData>.Instance.EndlessStrength)//游戏模式为非无限体力的话开启体力条件判断
				{
					if (GameDataBase<GameData>.Instance.PlayerStrength >= leveldatainfo.Strength)
					{
						//资源扣除
						GameDataBase<GameData>.Instance.PlayerStrength -= leveldatainfo.Strength;
						//跳转下一界面
						GUI3DManager.Instance.ExecuteTransition("GoNext");
					}
					else
					{
						GUI3DPopupManager.Instance.ShowPopup("StrengthWarn", "您的体力不足了,现在就前往体力供给站!", Call);
					}
				}
				else//开启无限体力，玩家可以自由游戏
				{
					GUI3DManager.Instance.ExecuteTransition("GoNext");
				}
				// The flag is cleared after the start attempt, so a later purchase result will not
				// start the level again.
				pressStartGame = false;
			}
			//刷新角色显示
			ItemInfo item = Shop.Instance.GetCurrentCharacter();
			avatarIcon.RefreshMaterial(item.PictureGroup, item.PictureName);
			avatarIcon.ObjectSize = Vector2.zero;
			avatarIcon.CreateMesh();
			avatarName.Text = item.Name;
			Properties_Coin.Text = "金币 +" + item.AddCoin_percent * 100f + "%";
			Properties_Score.Text = "分数 +" + item.AddScore_percent * 100f + "%";
			avatarRecord.Text = "排行:12  分数:2500";
			if (Shop.Instance.HasPurchasedItem(20) && Shop.Instance.HasPurchasedItem(19)){
				btn_start2.gameObject.SetActive(true);
				btn_start_buy.gameObject.SetActive(false);
				btn_start.gameObject.SetActive(false);
				PurchasedIcon.gameObject.SetActive(true);
			}
			else{
				btn_start2.gameObject.SetActive(false);
				btn_start_buy.gameObject.SetActive(true);
				btn_start.gameObject.SetActive(true);
				PurchasedIcon.gameObject.SetActive(false);
			}
		}

	}

	private void buyStrength(GUI3DPopupManager.PopupResult result)
	{
		if (result == GUI3DPopupManager.PopupResult.Retry)
		{
			print("return");
			GUI3DManager.Instance.ExecuteTransition("GoBuyStrength");
		}
	}
}
