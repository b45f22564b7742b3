/*
 * Fills in the end-of-run result screen: the bonus percentage labels, the high score, and an
 * experience bar that animates the experience earned in the run. Update waits Delay seconds and
 * then interpolates over duration seconds. At the end it tries a level-up, which shows a reward
 * popup and adds the reward coins to soft cash. Pressing the button saves the avatar flags and
 * moves on with the ResultEnd transition.
 */
using UnityEngine;

public class ResultScreen : MonoBehaviour
{
	

    public bool ForceMissionComplete;

    private ValueCounterGUI[] valueCounters;
	public GUI3DText scoreAddition;
	public GUI3DText coinAddition;
	
	public GUI3DProgressBar barExp;
	public GUI3DText barText;
	public GUI3DText highScore;
	public GUI3DButton button;
	
	private float exp;
	private float currentExp;
	private float needExp;
	
	private float timer;
	
	private float tempExp;
	
	private bool isEnd = false;
	
	private float Delay = 0.3f;
	private float duration = 1.5f;
	
	void Awake()
	{
		if(button != null)
			button.ReleaseEvent += OnRelease;
	}
	
    void OnEnable()
    {
		float addition = MonoBehaviorSingleton<VersusManager>.Instance.ScoreAdditonCalculate();
		// Shows the multiplier as a percentage bonus: a multiplier of 1.25 gives (1.25 - 1) * 100
		// = +25%.
		scoreAddition.Text = "分数加成   +" + Mathf.Round((addition - 1) * 100) + "%";
		
		addition = MonoBehaviorSingleton<VersusManager>.Instance.CoinAdditionCalculate();
		coinAddition.Text = "金币加成   +" + Mathf.Round((addition - 1) * 100) + "%";
		
        if (valueCounters == null)
        {
            valueCounters = GetComponentsInChildren<ValueCounterGUI>();
        }
		
		isEnd = false;
		timer = 0;
		
		exp = MonoBehaviorSingleton<LevelUpManager>.Instance.GetOfferPlayerExp();
		// Experience inside the current level: total player experience minus the current level's
		// exp_current.
		currentExp = GameDataBase<GameData>.Instance.PlayerExp - MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevelInfo.exp_current;
		needExp = MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevelInfo.exp_need;
		
		Debug.Log("经验值 " + exp + "    进度：" + currentExp + "/" + needExp);
		
		barExp.Progress = Mathf.Clamp((int)((currentExp / needExp)), 0, 100);
		highScore.Text = "历史高分 : " + GameDataBase<GameData>.Instance.Highscore.ToString() + "分"; 
    }

	void OnDisable()
	{
	}
	
	void OnRelease(GUI3DOnReleaseEvent evt)
	{
		CharHelper.GetAvatar().flags.SaveflagsData();
		Debug.Log("跳转");
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("ResultEnd", false);
	}
	
	void Upgrade()
	{
		if(MonoBehaviorSingleton<LevelUpManager>.Instance.PlayerUpgrade())
		{
			LevelUpInfo info = MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevelInfo;
			print(info.reward_id + "  " + info.reward_num + "  " + info.rewardcoin);
			
			GUI3DPopupManager.Instance.ShowPopup("LevelUpReward1", info.rewardcoin.ToString());
			GameDataBase<GameData>.Instance.PlayerSoftCash += info.rewardcoin;
		}
	}
	
	void GetReward(GUI3DPopupManager.PopupResult result)
	{
		if(result == GUI3DPopupManager.PopupResult.Ok)
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("ResultEnd", false);
		}
	}
	
	void Update()
	{
		timer += Time.deltaTime;
		
		if(isEnd)
			return;
		if(timer > Delay)
		{
			
			// Mathf.Lerp clamps its fraction to 0..1. With Delay 0.3 and duration 1.5, a timer of
			// 1.05 gives 0.5, so half of exp has been added.
			tempExp = Mathf.Lerp(currentExp, currentExp + exp, (timer - Delay) / duration) ;
			// The bar gets 100 minus the percentage reached: tempExp 50 of needExp 200 is 25, so
			// Progress is 75.
			barExp.Progress = 100 - Mathf.Clamp((int)(tempExp / needExp * 100), 0, 100);
			barText.Text = ((int)(tempExp - currentExp)).ToString();
			// Upgrade runs once, because isEnd then sends every later frame to the early return.
			if(timer > Delay + duration)
			{
				Upgrade();
				isEnd = true;
			}
		}
		
	}
}
