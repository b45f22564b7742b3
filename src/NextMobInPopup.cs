/*
 * Each frame, shows the time left until the next mob date from StartupInfo as a day count, an
 * hh:mm:ss countdown, or zeros once the date has passed.
 */
using System;

using UnityEngine;

public class NextMobInPopup : MonoBehaviour
{
    public GUI3DText TimeLeft;

    private int lastDiff;

    public void Update()
    {
        UpdateTime();
    }

    private void UpdateTime()
    {
        TimeSpan remainingTime = StartupInfoManager.StartupInfo.nextMobDate - DateTime.UtcNow;
        
        // The text is rebuilt only when the seconds component changes, so the string is formatted
        // about once per second rather than every frame.
        if(remainingTime.Seconds != lastDiff)
        {
            if(remainingTime.Ticks < 0L)
            {
                TimeLeft.Text = "00:00:00";
            }
            else if(remainingTime.TotalDays > 1)
            {
                // More than one day shows whole days only, e.g. 2.7 days gives "2 day(s)".
                TimeLeft.Text = string.Format("{0} day(s)", (int) remainingTime.TotalDays);
            }
            else
            {
                // Otherwise, e.g. 3h 5m 9s left shows "03:05:09".
                TimeLeft.Text = string.Format("{0:00}:{1:00}:{2:00}", remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);
            }
            lastDiff = remainingTime.Seconds;
        }
    }
}
