/*
 * Fills one end-of-game mission row with the mission name, a "current / target" text and a clamped
 * progress bar, shows the finished or unfinished mark, and returns whether the goal was met.
 */
using UnityEngine;

[System.Serializable]
public class OverData {
	public GUI3DText Mission_Name;//任务名
	public GUI3DText bar_Text;//任务量text
	public GUI3DProgressBar bar;//任务量进度条
	public GUI3DObject mission_finish;//是否完成
	public GUI3DObject mission_Nofinish;//是否完成
	public bool SetGameEndData(DataIds name,float currentNum,float targrtValue)
	{
		Mission_Name.Text = string.Format(SelectLevelManager.TransformType(name),"");
		
		// 45 of 60 gives 75, above the target it clamps to 100, and below zero to 0.
		int setValue = (int)(( currentNum/ targrtValue)*100);
		setValue = Mathf.Clamp(setValue,0,100);
		// Rounding to two decimals and parsing again drops trailing zeros, so 12.5 shows as 12.5.
		bar_Text.Text = float.Parse(currentNum.ToString("F2"))+" / "+ targrtValue ;
		bar.Progress = setValue;


		// Race time counts as met only when it is below the target, so success is inverted and the
		// bar is rotated and moved.
		if(name == DataIds.TotalRaceTime)
		{
			bar.transform.localEulerAngles =new Vector3(0,0,-180);
			bar.transform.localPosition = new Vector3(2,3,-1);
			if(currentNum < targrtValue)
			{
				mission_finish.gameObject.SetActive(true);
				mission_Nofinish.gameObject.SetActive(false);
				return true;
			}else{
				mission_finish.gameObject.SetActive(false);
				mission_Nofinish.gameObject.SetActive(true);
				return false;
			}
		}else
		{
			bar.transform.localEulerAngles =new Vector3(0,0,0);
			bar.transform.localPosition = new Vector3(-2,1,-1);
			if(currentNum < targrtValue)
			{
				mission_finish.gameObject.SetActive(false);
				mission_Nofinish.gameObject.SetActive(true);
				return false;
			}else{
				mission_finish.gameObject.SetActive(true);
				mission_Nofinish.gameObject.SetActive(false);
				return true;
			}
		}

	 }
}
