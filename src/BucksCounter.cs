/*
 * Starts the ValueCounterGUI on this object counting from zero up to the avatar's collected bucks,
 * or up to TestValue when no avatar flags are available.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class BucksCounter : MonoBehaviour {
	
	public ValueCounterGUI ValueCounter;
	public float TestValue = 1000;
	
	void OnEnable() {
		if (ValueCounter == null) {
			ValueCounter = GetComponent<ValueCounterGUI>();
		}
		float val = TestValue;
		if (CharHelper.GetAvatarFlags() != null) {
			val = CharHelper.GetAvatarFlags().collectedBucks;
		}
		ValueCounter.SetValue(val);
		ValueCounter.enabled = true;
	}
}
