/*
 * Shows the avatar's travelled distance as whole meters, redrawn only when it changes and at most
 * maxUpdateRate times per real-time second.
 */
using UnityEngine;

public class MetersGUI : MonoBehaviour
{
	GUI3DText text;
	float lastMeters;
	float lastUpdateTime;
	int maxUpdateRate = 20; // number of times the hud is updated per second

	private void Awake()
	{
		text = GetComponent<GUI3DText>();
		lastMeters = 0f;
		text.Text = "0";
	}
	
	private void Update()
	{
		if (!CharHelper.GetAvatar()) {
			return;
		}
		
		// Real time is used, so the 1/20 s = 0.05 s interval holds whatever the time scale.
		if (this.lastMeters != CharHelper.GetAvatar().flags.travelledDistance && Time.realtimeSinceStartup - this.lastUpdateTime > 1.0f / this.maxUpdateRate)
		{
			this.lastUpdateTime = Time.realtimeSinceStartup;
			
			text.Text = ((int)CharHelper.GetAvatar().flags.travelledDistance).ToString();
			this.lastMeters = CharHelper.GetAvatar().flags.travelledDistance;
		}
	}
}
