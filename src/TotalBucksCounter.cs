/*
 * Counts the hard-cash total up from its value before this run's bucks to the current total: 300
 * held with 40 collected runs from 260 to 300. Without data it runs from TestValue-500 to
 * TestValue.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class TotalBucksCounter : MonoBehaviour {
	
	public ValueCounterGUI ValueCounter;
	public float TestValue = 1000;
	
	void OnEnable() {
		if (ValueCounter == null) {
			ValueCounter = GetComponent<ValueCounterGUI>();
		}
		float val = TestValue-500;
		float target = TestValue;
		if (GameDataBase<GameData>.Instance != null) {
			target = GameDataBase<GameData>.Instance.PlayerHardCash;
		} 
		if (CharHelper.GetAvatarFlags() != null) {
			val = target - CharHelper.GetAvatarFlags().collectedBucks;
		}
		ValueCounter.SetValue(val, target);
		ValueCounter.enabled = true;
	}
}
