/*
 * Drives the achievement panel: it shows the current reward level and a progress bar built from
 * MissionAchieveManager points, and fills the child AchieveSetData rows with unfinished
 * achievements. OnEnable and RefreshBar compute the bar and the claim button from points over the
 * current reward's need_points, and OnRelease advances the reward index when the points suffice,
 * then recomputes them the same way.
 */
using UnityEngine;

public class AchievementShowManager : MonoBehaviour {

	public static AchievementShowManager Instance;
	public AchieveData[] AchieveDatas;

	public GUI3DButton btn_LevelReward;
	public GUI3DText levelNum;
	public GUI3DProgressBar bar_HQProgress;


	public AchieveSetData[] achieves;

	void Awake()
	{
			Instance = this;
			// Rows are gathered once here; GetComponentsInChildren without includeInactive skips
			// children that are inactive at this moment.
			achieves = GetComponentsInChildren<AchieveSetData>();
		btn_LevelReward.ReleaseEvent += OnRelease;
	}

	public void RefreshBar()
	{
		// Reward index 0 shows 10, and index 2 shows 30.
		levelNum.Text = ((MissionAchieveManager.Instance.currentAchieve_rewardNo+1)*10).ToString();
			int setValue =(int)(((float)MissionAchieveManager.Instance.AchievePoints)/((float)MissionAchieveManager.Instance.GetCurrentAchieveReward().need_points)*100);
			// The bar fills inversely: 30 of 60 points gives setValue 50 and Progress 50, while 60
			// of 60 gives Progress 0 and shows the claim button.
			bar_HQProgress.Progress = Mathf.Clamp(100-setValue,0,100);
			if(setValue>=100)
			{
				btn_LevelReward.gameObject.SetActive(true);
			}else{
				btn_LevelReward.gameObject.SetActive(false);
			}
	}
	void OnRelease(GUI3DOnReleaseEvent evt)
	{
		Debug.Log("领取奖励");
		//完成领取奖励
		if(MissionAchieveManager.Instance.AchievePoints >= MissionAchieveManager.Instance.GetCurrentAchieveReward().need_points)
		{

			// Only the index changes; AchievePoints is left as is, and the refresh below reads
			// GetCurrentAchieveReward after the increment.
			MissionAchieveManager.Instance.currentAchieve_rewardNo++;
			
			levelNum.Text = ((MissionAchieveManager.Instance.currentAchieve_rewardNo+1)*10).ToString();
			int setValue =(int)(((float)MissionAchieveManager.Instance.AchievePoints)/((float)MissionAchieveManager.Instance.GetCurrentAchieveReward().need_points)*100);
			bar_HQProgress.Progress = Mathf.Clamp(100-setValue,0,100);
			if(setValue>=100)
			{
				btn_LevelReward.gameObject.SetActive(true);
			}else{
				btn_LevelReward.gameObject.SetActive(false);
			}

		}else{
			Debug.Log(MissionAchieveManager.Instance.GetCurrentAchieveReward().need_points+"您的成就点数不足"+MissionAchieveManager.Instance.AchievePoints);
		}
		

	}
	// Use this for initialization
	void Start () {
	
	}
	

	void OnEnable () {
		int setValue =(int)(((float)MissionAchieveManager.Instance.AchievePoints)/((float)MissionAchieveManager.Instance.GetCurrentAchieveReward().need_points)*100);
		bar_HQProgress.Progress = Mathf.Clamp(100-setValue,0,100);
			if(setValue>=100)
		{
			btn_LevelReward.gameObject.SetActive(true);
		}else{
			btn_LevelReward.gameObject.SetActive(false);
		}
		levelNum.Text = ((MissionAchieveManager.Instance.currentAchieve_rewardNo+1)*10).ToString();

		AchieveInfo[] show = MissionAchieveManager.Instance.GetNotFnishAchieve().ToArray();
		int len = show.Length;

		// Rows beyond the count of unfinished achievements are hidden, and achievements beyond the
		// row count are not shown.
		for (int i = 0; i < achieves.Length; i++) {
				if(i<len)
				{
						achieves[i].gameObject.SetActive(true);
						achieves[i].SetAchieveShow(show[i]);
				}else{
						achieves[i].gameObject.SetActive(false);
				}
		}
	}

}
