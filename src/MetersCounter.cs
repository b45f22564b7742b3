/*
 * Reports the run's score as a bucketed analytics event along with the stored "lifenum" count,
 * which defaults to 0. It then adds the score to MissionMonthDayManager.GetScores and saves that
 * total, before animating the counter from zero and the bar with the VersusManager score bonus.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class MetersCounter : MonoBehaviour {
	
	public ValueCounterGUI ValueCounter;
	
	public GUI3DProgressBar bar;
	
	public float TestValue = 1000;
	
	void OnEnable() {
		if (ValueCounter == null) {
			ValueCounter = GetComponent<ValueCounterGUI>();
		}
		float val = TestValue;
		
		val  = CharHelper.GetAvatar().score.Score;
		Debug.Log("救活次数：   "+ PlayerPrefs.GetInt("lifenum",0));
		// Buckets: a score under 5000 reports "4999"; 5000 to 100000 is floored to a multiple of
		// 5000 (23456 gives 20000); up to 1000000 it is floored to a multiple of 100000 (345678
		// gives 300000); anything above reports "1000000".
		if(val <5000){
			MM.onEvent("1","4999",""+PlayerPrefs.GetInt("lifenum",0),"","");
			Debug.Log("每局成绩记录  "+val);
		} else 	if(val >=5000 && val <= 100000){
			int s = (int)val;
			MM.onEvent("1",""+(s/5000*5000),""+PlayerPrefs.GetInt("lifenum",0),"","");
			Debug.Log("每局成绩记录 "+(s/5000*5000));
		} else 	if(val >= 100000 && val <= 1000000){
			int s = (int)val;
			MM.onEvent("1",""+(s/100000*100000),""+PlayerPrefs.GetInt("lifenum",0),"","");
			Debug.Log("每局成绩记录 "+(s/100000*100000));
		} else {
			MM.onEvent("1","1000000",""+PlayerPrefs.GetInt("lifenum",0),"","");
		}
		
		MissionMonthDayManager.GetScores += (int)val;
		MissionMonthDayManager.Instance.ShowChange("GetScores");
		MissionMonthDayManager.SaveData();
		
		ValueCounter.SetValue(val);
		ValueCounter.enabled = true;
		
		RiseActionManager.AddAction(null, null, bar, null, val, 0f, val, MonoBehaviorSingleton<VersusManager>.Instance.scoreAddition , null, false);
	}
}
