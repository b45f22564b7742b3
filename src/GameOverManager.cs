/*
 * Drives the end-of-level results panel. When enabled it reads the static Data_Level, updates the
 * failure counter, picks where the Continue button leads and fills the experience bar, mission
 * rows, stars and bonus labels. On a victory outside special mode, StarAction lights the stars one
 * by one through repeated Invoke calls, then the three-argument RefreshUI queues RiseActionManager
 * count-up animations; in other cases those animations are queued at once. The score animation
 * ends in Call, which runs at most once per enable: it may offer a shop gift popup through
 * ShowLibao, banks the earned experience and checks for a level-up. Button releases can cut the
 * sequence short by jumping to the final values and calling Call themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverManager : MonoBehaviour
{
	/// <summary>
	/// Static result of the finished level, read in OnEnable; when it is null the panel is not
	/// refreshed at all.
	/// </summary>
	public static VersusEndData Data_Level;
	/// <summary>
	/// When true, the panel shows the special conditions instead of the three star missions, Call
	/// does nothing and Update never animates the bar.
	/// </summary>
	public bool isSpecial;
	/// <summary>
	/// Mission rows; indexes 0 to 2 are used directly, so the array needs at least three entries.
	/// </summary>
	public OverData[] GameOverInfo;
	public GUI3DText Exp_Text;
	public GUI3DProgressBar Exp_bar;
	public GUI3DText Scores_Text;
	public GUI3DText Scores_Addition;
	public GUI3DObject[] TitleBack;
	public GUI3DText CoinNum_Collection;
	public GUI3DText Coin_Addition;
	public GUI3DText StarLevelNum;
	public GUI3DText CoinNum_Rewards;
	public GUI3DText RewardItem1Num;
	public GUI3DText RewardItem2Num;
	public GUI3DObject RewardItem1Icon;
	public GUI3DObject RewardItem2Icon;
	public GUI3DText Scores_win;
	public GUI3DText Scores_Failure; 
	public GUI3DObject Rewards1_Icon;
	public GUI3DText Rewards1_Text;
	public GUI3DObject Rewards2_Icon;
	public GUI3DText Rewards2_Text;
	public GameObject WinObj;
	public GameObject FailureObj;
	public GUI3DButton Restart_Btn;
	public GUI3DButton Continue_Btn;
	public VersusData CurrentVersusData;
	public GUI3DText levelPlayer;
	public GUI3DObject[] stars;
	public GUI3DObject WinButtonText;
	
	
	/// <summary>
	/// Shop item of the most recent gift popup; callback and OnBuyItem buy whatever this holds when
	/// the popup is answered with OK.
	/// </summary>
	private ItemInfo item;
	/// <summary>
	/// Level index captured in OnEnable; ShowLibao uses it to choose which offer, if any, to show.
	/// </summary>
	private int level;

	private void Awake() {		
	}
	/// <summary>
	/// Offers start only above level 5. Level 6 calls ShowChaozhi and level 7 calls ShowJuese.
	/// Level 8 makes an offer only after a loss.
	/// </summary>
	private void ShowLibao(){
		if(level>5){		
			Debug.Log("+++++++++++"+level);
			if(level==6){
				ShowChaozhi();
			}else if(level==7){
				Debug.Log("+++++++++++");
				ShowJuese();
			}else if(level==8){
				if(!Data_Level.IsVictory){
					// Random.Range over floats gives a value from 0 to 10, so the check above 5
					// picks each offer about half the time.
					float randomNumber = Random.Range(0.0f,10.0f);
					if(randomNumber>5.0f){
					//推送超值道具礼包；
					ShowChaozhiDaoju();
				}else{
					//推送超值角色礼包；
					ShowChaozhijuese();
				}
				}
			}else if(level%2==0){
				// Even levels above 8 call ShowJuese only after a loss.
				if(!Data_Level.IsVictory){
					ShowJuese();
				}else{
				}
			}else{
				// Odd levels above 8 pick one of two offers at random after a loss, and call
				// ShowChaozhi after a victory.
				if(!Data_Level.IsVictory){
					float randomNumber = Random.Range(0.0f,10.0f);
					if(randomNumber>5.0f){
					//推送超值道具礼包；
					ShowChaozhiDaoju();
				}else{
					//推送超值角色礼包；
					ShowChaozhijuese();
				}
				}else{
					ShowChaozhi();
					//推送超值礼包；
				}
			}
			
		}
	}
	private void ShowChaozhiDaoju(){
		MonoBehaviour.print("daojulibao");
		// Every offer follows the same pattern: open the popup with callback as its close handler,
		// then remember the matching shop item so a purchase targets it.
		GUI3DPopupManager.Instance.ShowPopup("Gift_daoju1",new GUI3DPopupManager.OnCloseCallback(callback));
		item = Shop.Instance.GetItem(9119);
		Debug.Log("推送道具礼包");
	}
	private void ShowChaozhijuese(){
		float randomNumber = Random.Range(0.0f,10.0f);
		// The purchase flags decide the offer. With neither item bought, one popup is picked at
		// random. With one bought, the other popup is shown. With both bought, no popup appears
		// and item keeps its earlier value.
		bool Flag_baoxuejun = Shop.Instance.HasPurchasedItem(11);
		bool Flag_bufohai = Shop.Instance.HasPurchasedItem(10);
		if(!Flag_baoxuejun && !Flag_bufohai){
			if(randomNumber>5.0f){
				MonoBehaviour.print("tanxianjia");
				GUI3DPopupManager.Instance.ShowPopup("Gift_jueseTanxianjia",new GUI3DPopupManager.OnCloseCallback(callback));
				item = Shop.Instance.GetItem(9117);
				Debug.Log("推送探险家礼包");
	
			}else{
				MonoBehaviour.print("yisheng");
				GUI3DPopupManager.Instance.ShowPopup("Gift_jueseYisheng",new GUI3DPopupManager.OnCloseCallback(callback));
				item = Shop.Instance.GetItem(9118);
				Debug.Log("推送医生礼包");
			}
		}else if(!Flag_baoxuejun && Flag_bufohai){
				MonoBehaviour.print("xueren");
				GUI3DPopupManager.Instance.ShowPopup("Gift_jueseTanxianjia",new GUI3DPopupManager.OnCloseCallback(callback));
				item = Shop.Instance.GetItem(9117);
				Debug.Log("推送探险家礼包");
		}else if(Flag_baoxuejun && !Flag_bufohai){
				MonoBehaviour.print("chiyan");
				GUI3DPopupManager.Instance.ShowPopup("Gift_jueseYisheng",new GUI3DPopupManager.OnCloseCallback(callback));
				item = Shop.Instance.GetItem(9118);
				Debug.Log("推送医生礼包");
		}
	}
	private void ShowJuese(){
		float randomNumber = Random.Range(0.0f,10.0f);
		bool Flag_xueren = Shop.Instance.HasPurchasedItem(20);
		bool Flag_chiyan = Shop.Instance.HasPurchasedItem(19);
		if(!Flag_xueren && !Flag_chiyan){
		}else if(!Flag_xueren && Flag_chiyan){
		}else if(Flag_xueren && !Flag_chiyan){
		}
	}
	private void ShowChaozhi(){
		float randomNumber = Random.Range(0.0f,10.0f);
		// Same choice as ShowChaozhijuese, but made over purchased items 20 and 19 with a
		// different pair of popups.
		bool Flag_xueren = Shop.Instance.HasPurchasedItem(20);
		bool Flag_chiyan = Shop.Instance.HasPurchasedItem(19);
		if(!Flag_xueren && !Flag_chiyan){
			if(randomNumber>5.0f){
				MonoBehaviour.print("xueren");
				GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1",new GUI3DPopupManager.OnCloseCallback(callback));
				item = Shop.Instance.GetItem(9109);
				Debug.Log("推送雪人礼包");
				
			}else{
				MonoBehaviour.print("chiyan");
				GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2",new GUI3DPopupManager.OnCloseCallback(callback));
				item = Shop.Instance.GetItem(9110);
				Debug.Log("推送恶魔礼包");
			}
		}else if(!Flag_xueren && Flag_chiyan){
				MonoBehaviour.print("xueren");
				GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi1",new GUI3DPopupManager.OnCloseCallback(callback));
				item = Shop.Instance.GetItem(9109);
				Debug.Log("推送雪人礼包");
		}else if(Flag_xueren && !Flag_chiyan){
				MonoBehaviour.print("chiyan");
				GUI3DPopupManager.Instance.ShowPopup("Gift_Chaozhi2",new GUI3DPopupManager.OnCloseCallback(callback));
				item = Shop.Instance.GetItem(9110);
				Debug.Log("推送恶魔礼包");
		}
	}
	/// <summary>
	/// Runs when a gift popup closes; only an OK result moves on toward a purchase.
	/// </summary>
	private void callback(GUI3DPopupManager.PopupResult result)
	{
		if(result == GUI3DPopupManager.PopupResult.OK)
		{
			string price;
			
			// In this branch the displayed price is capped: a Description of "30" is shown as 20,
			// while "12" stays 12.
			if(MainMenuQuit.isDianxin && MM.GetMSICardID() == 3)
			{
				// int.Parse throws when Description is not a plain integer, so here the item
				// description must hold a whole-number price.
				int tempInt = int.Parse(item.Description);
				if(tempInt>20)
				{
					tempInt = 20;
				}
				
				price =  string.Empty+tempInt;	
			}
			else{
				price = item.Description;
			}
			
			// ShowConfirmWin decides whether a second popup must confirm the price before buying;
			// otherwise the purchase starts directly.
			if(ShowConfirm.ShowConfirmWin)
			{
				GUI3DPopupManager.Instance.ShowPopup("ConfirmWarn","确认花费"+price+"元购买"+item.Name+"吗?",new GUI3DPopupManager.OnCloseCallback(callbackConfirm));
			}
			else{
				OnBuyItem();	
			}
		}
	}
	
	private void callbackConfirm(GUI3DPopupManager.PopupResult result)
	{
		if(result == GUI3DPopupManager.PopupResult.OK)
		{
			OnBuyItem();
		}
	}
	
	/// <summary>
	/// Returns quietly when no item has been offered yet.
	/// </summary>
	private void OnBuyItem()
	{
		if(item == null)
		{
			return;	
		}
		Shop.Instance.Purchase(item.Id);	
	}	
	
	/// <summary>
	/// Both buttons share OnRelease, which branches on the released object's name, so these
	/// GameObjects must be named Restart and Continue.
	/// </summary>
	private void Start() {
		Restart_Btn.ReleaseEvent+=OnRelease;
		
		Continue_Btn.ReleaseEvent+=OnRelease;
		
		VersusManager.Instance.RecoverSkillState();
	}

	/// <summary>
	/// Experience earned this level, set in RefreshUI. Call adds it to PlayerExp and resets it to
	/// zero, so a non-zero value means it has not been banked yet.
	/// </summary>
	private float exp;
	bool startBar;
	/// <summary>
	/// Drives the two-phase bar animation in Update: timer first counts a one-second pause, then is
	/// reset and reused as the Lerp factor.
	/// </summary>
	float timer;
	/// <summary>
	/// Called from Call after the earned experience is added. On a victory where PlayerUpgrade
	/// returns true, it adds the level's coin reward and shows a popup with the amount, unless str
	/// is Custom as on the button paths. It then redraws the level text and the bar for the current
	/// level.
	/// </summary>
	void Upgrade(string str){

		if(Data_Level.IsVictory && LevelUpManager.Instance.PlayerUpgrade()){
			LevelUpInfo info = LevelUpManager.Instance.CurrentLevelInfo;
			MonoBehaviour.print(info.reward_id + "  " + info.reward_num + "  " + info.rewardcoin);
			if(!str.Equals("Custom")){
				GUI3DPopupManager.Instance.ShowPopup("LevelUpReward1",info.rewardcoin.ToString());
			}
			GameDataBase<GameData>.Instance.PlayerSoftCash += info.rewardcoin;
		}
		levelPlayer.Text = GameDataBase<GameData>.Instance.PlayerLevel.ToString();
		
		// Progress stores the unfilled share. With PlayerExp 150, exp_current 100 and exp_need
		// 200, the text reads 50 / 200 and the percent is 25, so Progress becomes 75. The clamp
		// keeps it in 0 to 100 when experience overflows the level.
		float current_player_exp = GameDataBase<GameData>.Instance .PlayerExp - LevelUpManager.Instance.CurrentLevelInfo.exp_current;
		float exp_needPlayer = LevelUpManager.Instance.CurrentLevelInfo.exp_need;
		int expProgressresult = (int)(((current_player_exp)/exp_needPlayer)*100);
		Exp_Text.Text = (current_player_exp).ToString()+" / "+ exp_needPlayer;
		Exp_bar.Progress = 100 - Mathf.Clamp(expProgressresult,0,100);
	}
	/// <summary>
	/// 	按钮回调 
	/// </summary>
	/// <param name="evt"></param>
	private void OnRelease( GUI3DOnReleaseEvent evt ) {
		// Stops a pending star sequence so a press does not keep lighting stars or later queue the
		// count-ups again.
		if (IsInvoking("StarAction")) {
			CancelInvoke("StarAction");	
		}
		SoundManager.Instance.StopGui<SndIdInGame> (SndIdInGame.SND_ChangeCoin);
		switch( evt.Target.name ) {
		case "Restart":
			// Restart snaps the bar, score, stars and missions to their final values, then banks
			// the experience unless Call already did so, which leaves exp at zero.
			SetEndData();
			if (exp !=0) {
				Call("Custom");
			}
			break;
		case "Continue":
			// Continue leads to GoSkillUpgrating1 only after a loss; in that case an active
			// Experience state is undone first.
			if (Continue_Btn.ExcuteTransition.Equals ("GoSkillUpgrating1") && Experience.IsExperience) {
				Experience.RecoverCharacter();	
			} 
			if(VersusMissionTarget.Instance)
			{
				VersusMissionTarget.Instance.SetStarState(false,false);	
			}
			// Advances to the next level after a normal victory, or always in special mode,
			// limited by BlockMaxLevel. With CurrentLevelSelect 5 and BlockMaxLevel 5, tempNum 6
			// fails the check and level 5 is selected again.
			if((data.IsVictory  && Continue_Btn.ExcuteTransition=="GoSelectLevelTarget")||isSpecial){
				int tempNum = LevelStartPreferences.CurrentLevelSelect+1;
				if(LevelsDataManager.Instance.BlockMaxLevel >= tempNum)
				{
					LevelStartPreferences.SelectVersusSinglerPlayer(CurrentVersusData);
					LevelStartPreferences.CurrentLevelSelect = tempNum;
					SelectLevel_New.lastSelectLevel=  SelectLevel_New.selectLevel;
					SelectLevel_New.selectLevel = tempNum;
				}
				else{
					LevelStartPreferences.SelectVersusSinglerPlayer(CurrentVersusData);
					LevelStartPreferences.CurrentLevelSelect = LevelsDataManager.Instance.BlockMaxLevel;
					SelectLevel_New.lastSelectLevel=  SelectLevel_New.selectLevel;
					SelectLevel_New.selectLevel = LevelsDataManager.Instance.BlockMaxLevel;
					tempNum = LevelsDataManager.Instance.BlockMaxLevel;
				}
				SelectLevelManager.Instance.SelectLevelRefresh(tempNum,false);
			}
			// Call is guarded by isCall and isSpecial, so this does nothing if the score animation
			// already triggered it.
			Call("Custom");
			break;
		}
	}
	
	private void OnEnable() {
		// Captured before the results are shown so ShowLibao sees the level just played.
		level= LevelStartPreferences.CurrentLevelSelect ;
		if(Data_Level!=null){
			if(!Data_Level.IsVictory){
				// FailedNo counts consecutive losses: it resets on a win, and from the third loss
				// onward the GameWaitText preference is set to Show.
				GameDataBase<GameData>.Instance.FailedNo++;
				if(GameDataBase<GameData>.Instance.FailedNo>=3){
					PlayerPrefs.SetString ("GameWaitText", "Show");
				}
				
			}else{

				GameDataBase<GameData>.Instance.FailedNo=0;
			}
			// Cleared on every enable so Call can run once for this result.
			isCall = false;
			RefreshUI (Data_Level,false);	
		}
		MonoBehaviour.print (GameDataBase<GameData>.Instance.FailedNo+"+++++++++++++++++++++++++++++++++");
	}
	private bool isCall;
	/// <summary>
	/// Completion callback of the score animation, also called by both buttons. Order matters:
	/// ShowLibao runs first, then the experience is banked and zeroed before Upgrade recomputes the
	/// bar from PlayerExp.
	/// </summary>
	private void Call(string str){
		if (isSpecial) {
			return;	
		}
		if (isCall) {
			return;
		}
		isCall = true;
		ShowLibao();
		Debug.Log("动画结束回调@@@@@@@@@@@@@@@@@@@@@@");
		GameDataBase<GameData>.Instance.PlayerExp += exp;
		exp = 0;
		Upgrade(str);
	}
	private bool isEnd;
	private void Update() {
		// Pressing A queues a score count-up like the one in RefreshUI, here with coinsAddition as
		// its factor and Call as its completion.
		if (Input.GetKeyDown(KeyCode.A)) {
			Debug.Log("开始动画"+50);
			RiseActionManager.AddAction (Scores_Text, null, null, Scores_Addition.transform.parent, 0, 0, CharHelper.GetAvatar ().score.Score, VersusManager.Instance .coinsAddition, Call, true);
		}
		// Nothing animates in special mode, after the bar has finished, or before StarAction has
		// set endActionStar.
		if (isSpecial || isEnd) {
			return;	
		}
		if (!endActionStar) {
			return;	
		}
		timer += Time.deltaTime;
		// The first second after the stars finish is a pause; timer is then reset so the following
		// second drives the fill.
		if (!startBar && timer >1.0f) {
			timer = 0;
			startBar = true;
		}
		if (startBar) {
			// Mathf.Lerp clamps its factor, so with exp 40 the shown gain is 20 at timer 0.5 and
			// stays at 40 from 1 onward.
			float showexp = Mathf.Lerp(0, exp, timer);
			float current_player_exp = GameDataBase<GameData>.Instance .PlayerExp - LevelUpManager.Instance.CurrentLevelInfo.exp_current;
			float exp_needPlayer = LevelUpManager.Instance.CurrentLevelInfo.exp_need;
			int expProgressresult = (int)(((current_player_exp+showexp)/exp_needPlayer)*100);
			Exp_Text.Text = ((int)(showexp + current_player_exp)).ToString()+" / "+ exp_needPlayer;
			Exp_bar.Progress = 100 - Mathf.Clamp(expProgressresult,0,100);
			if (timer >= 1.0f) {
				isEnd = true;
			}
		}

	}


	/// <summary>
	/// Last result given to RefreshUI; StarAction, OnRelease and SetEndData read it.
	/// </summary>
	private VersusEndData data;
	private bool isContinue;
	/// <summary>
	/// Set by StarAction when the stars are done; Update waits for it before animating the bar.
	/// </summary>
	private bool endActionStar;
	/// <summary>
	/// Resets the panel for a new result: clears the score, chooses the Continue transition, loads
	/// the earned experience and shows the bar as it stood before this level.
	/// </summary>
	private void RefreshUI (VersusEndData data,bool isContinue)
	{
		this.data = data;
		this.isContinue = isContinue;
		endActionStar = false;
		Scores_Text.Text = "0";
		Exp_Text.Text = (GameDataBase<GameData>.Instance .PlayerExp - LevelUpManager.Instance.CurrentLevelInfo.exp_current)+"/"+ LevelUpManager.Instance.CurrentLevelInfo.exp_need;
		isEnd = false;
		// Continue goes to the special screen when any special condition exists, otherwise to
		// level select. A loss then overrides either choice.
		if (data.SpecialCondition1Id != DataIds.None || data.SpecialCondition2Id != DataIds.None) {
				    Continue_Btn.ExcuteTransition = "GoVersusResultScreen_Special";
				}else {
					Continue_Btn.ExcuteTransition = "GoSelectLevelTarget";
				}
				
				if (data.IsVictory) {
				}else {
					Continue_Btn.ExcuteTransition = "GoSkillUpgrating1";
				}
				// A victory on level 24 overrides the transition to LoadMainMenu and reskins the
				// optional button label.
				if (data.IsVictory && LevelStartPreferences.CurrentLevelSelect == 24) {
					Continue_Btn.ExcuteTransition = "LoadMainMenu";
             if(WinButtonText)
             {
					    WinButtonText.RefreshMaterial ((GUI3DSkinType)1324);
              }
				}		
		levelPlayer.Text = GameDataBase<GameData>.Instance .PlayerLevel.ToString ();
		// exp is fetched before anything is banked, so the bar here still reflects the experience
		// from before this level.
		exp = LevelUpManager.Instance.GetOfferPlayerExp ();
		int expProgress = (int)(((GameDataBase<GameData>.Instance .PlayerExp - LevelUpManager.Instance.CurrentLevelInfo.exp_current) / LevelUpManager.Instance.CurrentLevelInfo.exp_need)*100);
		Debug.Log("本次获得经验 = "+exp+"玩家经验 = "+GameDataBase<GameData>.Instance .PlayerExp+"当前等级初始 = "+LevelUpManager.Instance.CurrentLevelInfo.exp_current
		          +"当前等级需要 = "+LevelUpManager.Instance.CurrentLevelInfo.exp_need);
		Exp_bar.Progress = 100 - Mathf.Clamp(expProgress,0,100);
		// Normal victories fill the three mission rows now. A TotalRaceTime row's bar starts full
		// and every other bar starts empty, ready for the count-ups queued later.
		if (!isSpecial && data.IsVictory) {
			GameOverInfo [0].SetGameEndData (data.OneStarId, data.OneStarData, data.OneStarTargetData);
			if(data.OneStarId == DataIds.TotalRaceTime)
			{
				GameOverInfo[0].bar.Progress=100;
			}
			else{
				GameOverInfo[0].bar.Progress=0;	
			}
			GameOverInfo [1].SetGameEndData (data.TwoStarId, data.TwoStarData, data.TwoStarTargetData);
			if(data.TwoStarId == DataIds.TotalRaceTime)
			{
				GameOverInfo[1].bar.Progress=100;
			}
			else{
				GameOverInfo[1].bar.Progress=0;
			}
			GameOverInfo [2].Mission_Name.transform.parent.gameObject.SetActive (true);
			GameOverInfo [2].SetGameEndData (data.ThreeStarId, data.ThreeStarData, data.ThreeStarTargetData);
			if(data.ThreeStarId == DataIds.TotalRaceTime)
			{
				GameOverInfo[2].bar.Progress=100;
			}
			else{
				GameOverInfo[2].bar.Progress=0;	
			}
			// Stars up to SrarNo get one skin and the rest another.
			for (int i = 0; i < stars.Length; i++) {
				if (i < data.SrarNo) {
					stars[i].RefreshMaterial((GUI3DSkinType)1287);
				}else{
					stars[i].RefreshMaterial((GUI3DSkinType)1286);
				}
			}
			// With at least one star, the star count and coin reward are shown; with none, their
			// panel is hidden.
			if (data.SrarNo != 0) {
				StarLevelNum.Text = data.SrarNo.ToString ();
				CoinNum_Rewards.Text = data.StarsCoinsRewardData.ToString ();
				for (int i = 0; i < stars.Length; i++) {
					if (i < data.SrarNo) {
						stars[i].RefreshMaterial("RCG_InGame_1", "win_star_1");
					}else{
						stars[i].RefreshMaterial("RCG_InGame_1", "win_star_1");
					}
				}
			}else{
				StarLevelNum.transform.parent.gameObject.SetActive(false);
			}
			// starStage restarts at 0, and the first StarAction runs after 1.5 seconds.
			starStage = 0;
			if (data.IsVictory) {
				Invoke("StarAction",1.5f);	
			}
		}else {
			// Losses and special mode skip the star sequence and queue the count-ups immediately.
			RefreshUI (data,isContinue,string.Empty);
		}
		
		// The multiplier becomes a percentage: scoreAddition 1.25 gives 125 - 100 = 25, shown as
		// +25%.
		float num=Mathf.RoundToInt(VersusManager.Instance.scoreAddition*100-100);
		
		Debug.Log(num +"#######################分数加成：" +VersusManager.Instance.scoreAddition );
		if(num>0)
		{
			Scores_Addition.Text = "分数加成   +"+num+"%";
		}
		else
		{
			Scores_Addition.Text = "分数加成   +"+num+"%";	
		}

		// Same conversion for coins: coinsAddition 1.1 gives 10.
		float coinBonusPercent=Mathf.RoundToInt(VersusManager.Instance.coinsAddition*100-100);
		Debug.Log(coinBonusPercent +"￥￥￥￥￥￥￥￥￥￥￥￥￥￥金币加成：" +VersusManager.Instance.coinsAddition );
		if(coinBonusPercent>0)
		{
			Coin_Addition.Text ="金币加成   +"+coinBonusPercent+ "%";
		}
		else
		{
			Coin_Addition.Text ="金币加成   +"+coinBonusPercent+ "%";
		}
		// Shows the win or failure block, and the first reward icon only on a victory.
		if (!data.IsVictory) {
			WinObj.gameObject.SetActive(false);
			FailureObj.gameObject.SetActive(true);
			Rewards1_Icon.gameObject.SetActive(false);	
		}else {
			WinObj.gameObject.SetActive(true);
			FailureObj.gameObject.SetActive(false);	
			Rewards1_Icon.gameObject.SetActive(true);	
		}
		
	}
	/// <summary>
	/// Snaps the panel to the state the animations would reach. The bar and text include the
	/// not-yet-banked exp, the score shows its final value, the stars use their skins by count, and
	/// normal victories refill the mission rows. Restart calls this before Call.
	/// </summary>
	private void SetEndData() {
		
		int expProgress = (int)(((GameDataBase<GameData>.Instance .PlayerExp + exp  - LevelUpManager.Instance.CurrentLevelInfo.exp_current) / LevelUpManager.Instance.CurrentLevelInfo.exp_need)*100);
		Debug.Log(expProgress + " 本次获得经验 = "+exp+"玩家经验 = "+GameDataBase<GameData>.Instance .PlayerExp+"当前等级初始 = "
		          +LevelUpManager.Instance.CurrentLevelInfo.exp_current+"当前等级需要 = "+LevelUpManager.Instance.CurrentLevelInfo.exp_need);
		Exp_bar.Progress = 100-Mathf.Clamp(expProgress,0,100);
		Exp_Text.Text = (GameDataBase<GameData>.Instance .PlayerExp + exp - LevelUpManager.Instance.CurrentLevelInfo.exp_current)+"/"+ LevelUpManager.Instance.CurrentLevelInfo.exp_need;
		Scores_Text.Text = CharHelper.GetAvatar().score.Score.ToString ();
		for (int i = 0; i < stars.Length; i++) {
			if (i < data.SrarNo) {
				stars[i].RefreshMaterial((GUI3DSkinType)1287);
			}else{
				stars[i].RefreshMaterial((GUI3DSkinType)1286);
			}
		}
		if (!isSpecial && data.IsVictory) {
			GameOverInfo [0].SetGameEndData (data.OneStarId, data.OneStarData, data.OneStarTargetData);
			GameOverInfo [1].SetGameEndData (data.TwoStarId, data.TwoStarData, data.TwoStarTargetData);
			GameOverInfo [2].SetGameEndData (data.ThreeStarId, data.ThreeStarData, data.ThreeStarTargetData);
		}
	}
	/// <summary>
	/// Queues the count-up animations. In normal mode each mission row is filled and its bar
	/// animated; a TotalRaceTime row is queued with different arguments and no text label.
	/// </summary>
	private void RefreshUI(VersusEndData data,bool isContinue,string str){
		if (!isSpecial) {
			int rank = 0;
			if (GameOverInfo [0].SetGameEndData (data.OneStarId, data.OneStarData, data.OneStarTargetData)) {
				rank++;	
			}
			if(data.OneStarId == DataIds.TotalRaceTime)
			{				
				RiseActionManager.AddAction (null, null, GameOverInfo[0].bar, null, data .OneStarData, data .OneStarData, data.OneStarTargetData, 0, null, false);
			}
			else {
				RiseActionManager.AddAction (null, GameOverInfo[0].bar_Text, GameOverInfo[0].bar, null, data .OneStarTargetData, 0, data.OneStarData, 0, null, false);
			}
			
			
			if (GameOverInfo [1].SetGameEndData (data.TwoStarId, data.TwoStarData, data.TwoStarTargetData)) {
				rank++;	
			}
			if(data.TwoStarId == DataIds.TotalRaceTime)
			{
				RiseActionManager.AddAction (null, null, GameOverInfo[1].bar, null, data .TwoStarData, data .TwoStarData, data.TwoStarTargetData, 0, null, false);
			}
			else {
				RiseActionManager.AddAction (null, GameOverInfo[1].bar_Text, GameOverInfo[1].bar, null, data .TwoStarTargetData, 0, data.TwoStarData, 0, null, false);
			}
			GameOverInfo [2].Mission_Name.transform.parent.gameObject.SetActive (true);
			if (GameOverInfo [2].SetGameEndData (data.ThreeStarId, data.ThreeStarData, data.ThreeStarTargetData)) {
				rank++;
			}
			if(data.ThreeStarId == DataIds.TotalRaceTime)
			{				
				RiseActionManager.AddAction (null, null, GameOverInfo[2].bar, null, data .ThreeStarData, data .ThreeStarData, data.ThreeStarTargetData, 0, null, false);
			}
			else {
				RiseActionManager.AddAction (null, GameOverInfo[2].bar_Text, GameOverInfo[2].bar, null, data .ThreeStarTargetData, 0, data.ThreeStarData, 0, null, false);
			}
		}else {
			// Special mode shows the bar without the earned experience, hides the first reward
			// icon's parent and lists only special conditions. The third row is always hidden, and
			// the second shows only when SpecialCondition2Id is set.
			int expProgress = (int)(((GameDataBase<GameData>.Instance .PlayerExp  - LevelUpManager.Instance.CurrentLevelInfo.exp_current) / LevelUpManager.Instance.CurrentLevelInfo.exp_need)*100);
			Exp_Text.Text = (GameDataBase<GameData>.Instance .PlayerExp  - LevelUpManager.Instance.CurrentLevelInfo.exp_current)+"/"+ LevelUpManager.Instance.CurrentLevelInfo.exp_need;
			Exp_bar.Progress = 100-Mathf.Clamp(expProgress,0,100);
			Rewards1_Icon.transform.parent.gameObject.SetActive(false);
			if (data.SpecialCondition1Id != DataIds.None) {
				GameOverInfo [0].SetGameEndData (data.SpecialCondition1Id, data.SpecialCondition1Data, data.SpecialCondition1TargetData);
			}
			GameOverInfo [1].Mission_Name.transform.parent.gameObject.SetActive (true);
			if (data.SpecialCondition2Id != DataIds.None) {
				GameOverInfo [1].SetGameEndData (data.SpecialCondition2Id, data.SpecialCondition2Data, data.SpecialCondition2TargetData);
			}else{
				GameOverInfo [1].Mission_Name.transform.parent.gameObject.SetActive (false);
			}
			GameOverInfo [2].Mission_Name.transform.parent.gameObject.SetActive (false);
			// Each special condition whose data reaches its target adds a star: data 10 against
			// target 10 counts, while 9 does not.
			int starNumber = 0;
			if (data.SpecialCondition1Data >= data.SpecialCondition1TargetData) {
				starNumber += 1;
			}
			if (data.SpecialCondition2Data >= data.SpecialCondition2TargetData) {
				starNumber += 1;
			}
			StarLevelNum.Text = starNumber.ToString();
			CoinNum_Rewards.Text = data.SpecialConditionCoinsRewardData.ToString();
			// Reward slot 1 shows the condition 1 prop when the shop knows it. Otherwise it falls
			// back to the condition 2 prop, and slot 2 is hidden.
			ItemInfo tempItem = Shop.Instance.GetItem(data.Special1ConditionPropRewardId);
			if (tempItem != null) {
				RewardItem1Icon.RefreshMaterial(tempItem.PictureGroup,tempItem.PictureName);
				RewardItem1Num.Text = "X" + data.Special1ConditionPropRewardData;
				RewardItem1Icon.gameObject.SetActive(true);
			}else{
				tempItem = Shop.Instance.GetItem(data.Special2ConditionPropRewardId);
				if (tempItem != null) {
					RewardItem1Icon.RefreshMaterial(tempItem.PictureGroup,tempItem.PictureName);
					RewardItem1Num.Text = "X" + data.Special2ConditionPropRewardData;
					RewardItem1Icon.gameObject.SetActive(true);
				}else{
					RewardItem1Icon.gameObject.SetActive(false);
				}
				RewardItem2Icon.gameObject.SetActive(false);
			}
			// Slot 2 shows the condition 2 prop only when the condition 1 prop exists, so the
			// fallback above never shows the same prop twice.
			ItemInfo tempItem1 = Shop.Instance.GetItem(data.Special1ConditionPropRewardId) != null ? Shop.Instance.GetItem(data.Special2ConditionPropRewardId) : null;
			if (tempItem1 != null) {
				RewardItem2Icon.RefreshMaterial(tempItem1.PictureGroup,tempItem1.PictureName);
				RewardItem2Num.Text = "X" + data.Special2ConditionPropRewardData;
				RewardItem2Icon.gameObject.SetActive(true);
			}else{
				RewardItem2Icon.gameObject.SetActive(false);
			}
		}
		// The score count-up ends in Call; a victory applies scoreAddition as its factor and a
		// loss uses 1.
		if (data.IsVictory) {
			RiseActionManager.AddAction (Scores_Text, null, null, Scores_Addition.transform.parent, 0, 0, CharHelper.GetAvatar ().score.Score, VersusManager.Instance .scoreAddition, Call, true);
		}else {
			RiseActionManager.AddAction (Scores_Text, null, null, Scores_Addition.transform.parent, 0, 0, CharHelper.GetAvatar ().score.Score, 1, Call, true);
		}
		// The coin count-up has no completion callback.
		RiseActionManager.AddAction (CoinNum_Collection, null, null, Coin_Addition.transform.parent, 0, 0, CharHelper.GetAvatarFlags ().collectedCoins, VersusManager.Instance .coinsAddition, null, false);
	}
	private static Dictionary<string, int> hw;
	
	
	
	int starStage;
	/// <summary>
	/// Runs through Invoke. It swaps in the lit skin for each earned star at 0.5-second steps,
	/// pauses 0.3 seconds after stage 3, then on its fourth run marks the stars finished and queues
	/// the count-ups. With SrarNo 2, runs 0 and 1 light stars, run 2 lights nothing, and run 3 ends
	/// the sequence.
	/// </summary>
	private void StarAction() {
		// Returns if the component was disabled while the invoke was pending; since nothing is
		// re-invoked, this also ends the chain.
		if (!this.enabled) {
			return;	
		}
		if (starStage < data.SrarNo) {
			stars[starStage].RefreshMaterial("RCG_InGame_1", "win_star_2");
			if (SoundManager.Instance.IsSoundListActive("SoundListInGame")) 
			SoundManager.Instance.PlayGui<SndIdInGame> (SndIdInGame.SND_STAR2_01);
		}
		starStage ++;
		if (starStage < 3) {
			Invoke("StarAction",0.5f);
		}else if (starStage == 3) {
			Invoke("StarAction",0.3f);
		}else if (starStage == 4) {
			Debug.Log("开始缓动*********");
			endActionStar = true;
			RefreshUI (data,isContinue,string.Empty);
		}
	}
}
