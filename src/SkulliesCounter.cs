/*
 * Counts from zero up to the avatar's collected coins, or up to TestValue when no avatar flags
 * exist. It passes the same value, with the VersusManager coin bonus, to RiseActionManager to
 * animate the bar.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class SkulliesCounter : MonoBehaviour {
	
	public ValueCounterGUI ValueCounter;
	
	public GUI3DProgressBar bar;
	
	public float TestValue = 1000;
	
	void OnEnable() {
		if (ValueCounter == null) {
			ValueCounter = GetComponent<ValueCounterGUI>();
		}
		float val = TestValue;
		if (CharHelper.GetAvatarFlags() != null) {
			val = CharHelper.GetAvatarFlags().collectedCoins;
		}
		ValueCounter.SetValue(val);
		ValueCounter.enabled = true;
		
		RiseActionManager.AddAction(null, null, bar, null, val, 0f, val, MonoBehaviorSingleton<VersusManager>.Instance.coinsAddition, null, false);
	}
}
