/*
 * Counts the soft-cash total up from its value before this run's coins to the current total: 900
 * held with 150 collected runs from 750 to 900. Without data it runs from TestValue-500 to
 * TestValue.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class TotalSkulliesCounter : MonoBehaviour {
	
	public ValueCounterGUI ValueCounter;
	public float TestValue = 1000;
	
	void OnEnable() {
		if (ValueCounter == null) {
			ValueCounter = GetComponent<ValueCounterGUI>();
		}
		float val = TestValue-500;
		float target = TestValue;
		if (GameDataBase<GameData>.Instance != null) {
			target = GameDataBase<GameData>.Instance.PlayerSoftCash;
		} 
		if (CharHelper.GetAvatarFlags() != null) {
			val = target - CharHelper.GetAvatarFlags().collectedCoins;
		}
		ValueCounter.SetValue(val, target);
		ValueCounter.enabled = true;
	}
}
