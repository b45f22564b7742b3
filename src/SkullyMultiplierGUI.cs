/*
 * On enable, shows the shop's skully multiplier upgrade as "x" plus the value when it is above 1
 * and clears the text otherwise; nothing changes while the shop is unavailable.
 */
using UnityEngine;

public class SkullyMultiplierGUI : MonoBehaviour {

    GUI3DText text;

    void OnEnable() {
        if(text == null) {
            text = GetComponent<GUI3DText>();
        }

        if(MonoBehaviorSingletonCreate<Shop>.IsAvailable() && text != null) {
            text.Text = "";
            int value = (int)MonoBehaviorSingletonCreate<Shop>.Instance.GetItemUpgradeVal(Shop.SKULLY_MULTIPLIER, 0.0f);
            if(value > 1) {
                text.Text = "x" + value;
			}
				
        }
    }
}
