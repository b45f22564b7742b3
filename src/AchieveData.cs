/*
 * Serializable set of GUI3D widget references for one achievement row; only the description text
 * is filled from an AchieveInfo.
 */
using UnityEngine;

[System.Serializable]
public class AchieveData {

	public GUI3DObject Icon;
	public GUI3DButton btn_skip;
	public GUI3DButton btn_receive;
	public GUI3DText achieveDepict;
	public GUI3DText achieveRewards;//成就类型
	public GUI3DProgressBar achieveBar;//成就量进度条
	public GUI3DText textBar;
	public void SetAchieveShow(AchieveInfo achieveInfo)
	{
		achieveDepict.Text = achieveInfo.achieve_name;
	}
}
