/*
 * Counts down the current mob's remaining time on a label and redraws only when the whole-second
 * count changes.
 */
using System;
using UnityEngine;

public class MobQualifiedPopup : MonoBehaviour
{
	public GUI3DText TimeLeft;

	private int lastDiff;

	public void Update()
	{
		UpdateTime();
	}

	private void UpdateTime()
	{
		TimeSpan remainingTime = StartupInfoManager.StartupInfo.mobCurrent.RemainingTime;
		if ((int)remainingTime.TotalSeconds != lastDiff)
		{
			if (remainingTime.Ticks < 0)
			{
				TimeLeft.Text = "00:00:00";
			}
			else if (remainingTime.TotalDays > 1.0)
			{
				// Above one day only whole days show, so 1 day 2 hours gives "1 day(s)".
				TimeLeft.Text = string.Format("{0} day(s)", (int)remainingTime.TotalDays);
			}
			else
			{
				TimeLeft.Text = string.Format("{0:00}:{1:00}:{2:00}", remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);
			}
			lastDiff = (int)remainingTime.TotalSeconds;
		}
	}
}
