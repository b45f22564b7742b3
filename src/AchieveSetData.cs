/*
 * Fills one achievement row from the RtnInfo that TranslatorText returns for an AchieveInfo, and
 * handles the row's two buttons. SetAchieveShow writes the description, reward and progress, picks
 * one of three crown skins from the level, and decides which button is visible and whether the
 * receive button can be used. Awake routes both buttons to OnRelease. OnRelease grants points and
 * soft cash while the level is at most 2, saves the game data, and then calls SetAchieveShow
 * again. OnRelease reads achieveInfo and data, so SetAchieveShow must run before either button is
 * pressed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveSetData : MonoBehaviour {

	public GUI3DObject Icon;
	public GUI3DButton btn_skip;
	public GUI3DButton btn_receive;
	public GUI3DText achieveDepict;
	public GUI3DText achieveRewards;
	public GUI3DProgressBar achieveBar;

	public GUI3DText textBar;
	/// <summary>
	/// Set by SetAchieveShow and reused by OnRelease to redraw the same achievement.
	/// </summary>
	AchieveInfo achieveInfo;
	/// <summary>
	/// Result of the last SetAchieveShow lookup; OnRelease pays out its point and award.
	/// </summary>
	RtnInfo data;
	/// <summary>
	/// Icon child of the receive button; SetAchieveShow looks it up itself if it runs before Start
	/// has set it.
	/// </summary>
	GUI3DObject tubiao;

	private string Groups = "RCG_InGame_3";
	private string Skin_cuprum = "huangguan_tong";
	private string Skin_silver = "huangguan_yin";
	private string Skin_king = "huangguan_jin";

	static Dictionary<string,int> hu ;


	public void SetAchieveShow(AchieveInfo _achieveInfo)
	{
		this.achieveInfo = _achieveInfo;
		data = TranslatorText.GetAchieveDataByID(_achieveInfo, false);
		// numTarget fills the {0} placeholder of the description.
		achieveDepict.Text = string.Format(data.depict, data.numTarget);
		achieveRewards.Text = data.award.ToString();
		
		// Level 0 and level 1 each get their own skin, and any level of 2 or more uses Skin_king;
		// a negative level leaves the icon unchanged.
		if (data.level == 0) {
			Icon.RefreshMaterial(Groups,Skin_cuprum);
		}
		else if(data.level == 1){
			Icon.RefreshMaterial(Groups,Skin_silver);
		}
		else if(data.level >= 2){
			Icon.RefreshMaterial(Groups,Skin_king);
		}
		
		
		textBar.Text = (int)data.numData + " / " + data.numTarget;
		// The ratio is multiplied by 100, truncated and clamped to 0..100, so a count above the
		// target still shows a full bar.
		achieveBar.Progress =  Mathf.Clamp((int)((data.numData / data.numTarget) * 100) , 0,100);
		
		if (!tubiao) {
			tubiao = btn_receive.transform.FindChild("TuBiao").GetComponent<GUI3DObject>();
		}

		// The target has been reached, so the button becomes usable and its icon is fully opaque;
		// otherwise it is disabled and drawn at half alpha.
		if (data.numData >= data.numTarget) {
			btn_receive.enabled = true;           
			tubiao.color = new Color(1, 1, 1, 1);
			tubiao.CreateOwnMesh = true;
			tubiao.CreateMesh(true);
			btn_receive.RefreshMaterial("RCG_InGame_4", "btn_achieve");
		}
		else {
			btn_receive.enabled = false;			
			tubiao.color = new Color(1, 1, 1, 0.5f);
			tubiao.CreateOwnMesh = true;
			tubiao.CreateMesh(true);
			btn_receive.RefreshMaterial("RCG_InGame_4", "btn_chjlq_a_no");
		}
		// Above level 2 every tier is done: the skip button replaces the receive button and the
		// bar is forced to 100.
		if (data.level > 2) {
			btn_skip.gameObject.SetActive(true);
			btn_receive.gameObject.SetActive(false);
			achieveBar.Progress = 100;
		}else{
			btn_skip.gameObject.SetActive(false);
			btn_receive.gameObject.SetActive(true);
		}
	}
	void Awake()
	{
		
		// Both buttons share one handler, which tells them apart by GameObject name.
		btn_skip.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(OnRelease); 
		btn_receive.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(OnRelease); 

	}



	// Use this for initialization
	void Start () 
	{
		tubiao =btn_receive.transform.FindChild("TuBiao").GetComponent<GUI3DObject>();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	void OnEnable()
	{


	}
	void OnRelease(GUI3DOnReleaseEvent evt)
	{
		switch (evt.Target.name)
		{   
			case "Button_receive":
				Debug.Log("成就获取 奖励" + data.award);
				// Rewards are paid only up to level 2. The data lookup with true runs before
				// AddAchieveLevel raises the level.
				if (TranslatorText.GetAchieveLevel(achieveInfo.achieve_id) <= 2) {
					MissionAchieveManager.Instance.AchievePoints += data.point;
					GameDataBase<GameData>.Instance.PlayerSoftCash  += data.award; 
					GameDataBase<GameData>.Instance.Save();
					TranslatorText.GetAchieveDataByID(achieveInfo,true);
					TranslatorText.AddAchieveLevel(achieveInfo.achieve_id);
					if (AchievementShowManager.Instance)
						AchievementShowManager.Instance.RefreshBar();

				}else{
					Debug.Log("此任务已经全部完成");
				}
				
				// SetAchieveShow then recomputes enabled from the new data.
				btn_receive.enabled = false;
				SetAchieveShow(achieveInfo);
            	break;
			case "Button_skip":
				Debug.Log("成就 跳过");

				// Skip pays the same point and award but does not raise the achievement level.
				if (TranslatorText.GetAchieveLevel(achieveInfo.achieve_id) <= 2) {
					MissionAchieveManager.Instance.AchievePoints += data.point;
					GameDataBase<GameData>.Instance.PlayerSoftCash  += data.award;
					GameDataBase<GameData>.Instance.Save();

				}else{
					Debug.Log("此任务已经全部跳过");
				}
				SetAchieveShow(achieveInfo);
				break;
			default:
				break;
		}
	}
}
