/*
 * Shows how long remains until the leaderboards reset, as a localized prefix followed by days and
 * hours. Start reads the span from the startup info, and UpdateText takes one from the caller.
 * Both treat TimeSpan.MinValue as no known time and leave the label empty.
 */
using UnityEngine;

public class LeaderboardResetText : MonoBehaviour 
{
	void Start () 
	{
        GUI3DText text = GetComponent<GUI3DText>();

        if (text != null)
        {
            if (StartupInfoManager.StartupInfo != null)
            {
                if (!StartupInfoManager.StartupInfo.timeLeftToResetLeaderboards.Equals(System.TimeSpan.MinValue))
                {
                    setTimeLeftText(text, StartupInfoManager.StartupInfo.timeLeftToResetLeaderboards.Days, StartupInfoManager.StartupInfo.timeLeftToResetLeaderboards.Hours);
                }
                else
                {
                    text.Text = string.Empty;
                }
            }
        }
	}

    public void UpdateText(System.TimeSpan timespan)
    {
        GUI3DText text = GetComponent<GUI3DText>();
        // Cleared first, so that a MinValue span leaves the label empty rather than still showing
        // the old time.
        if(text)
            text.Text = string.Empty;
        if (text!=null && !timespan.Equals(System.TimeSpan.MinValue))
        {
            setTimeLeftText(text, timespan.Days, timespan.Hours);
        }        
    }

    private void setTimeLeftText(GUI3DText text, int days, int hours)
    {
        // Only Days and Hours are shown, and minutes are dropped. For 2 days 5 hours the label
        // reads the prefix, then "2 days 5 hours". For 0 days 1 hour it reads the prefix, then "1
        // hour". The prefix is entry 0 of the Leaderboard localization group, and the unit words
        // are fixed English.
        if (days == 0)
        {
            if (hours == 1)
            {
                text.Text = string.Format("{0} 1 hour", GUI3DLocalization.Instance.GetText("Leaderboard", 0));
            }
            else
            {
                text.Text = string.Format("{0} {1} hours", GUI3DLocalization.Instance.GetText("Leaderboard", 0), hours);
            }
        }
        else if (days == 1)
        {
            if (hours == 1)
            {
                text.Text = string.Format("{0} 1 day 1 hour", GUI3DLocalization.Instance.GetText("Leaderboard", 0), hours);
            }
            else
            {
                text.Text = string.Format("{0} 1 day {1} hours", GUI3DLocalization.Instance.GetText("Leaderboard", 0), hours);
            }
        }
        else
        {
            if (hours == 1)
            {
                text.Text = string.Format("{0} {1} days {2} hour", GUI3DLocalization.Instance.GetText("Leaderboard", 0), days, hours);
            }
            else
            {
                text.Text = string.Format("{0} {1} days {2} hours", GUI3DLocalization.Instance.GetText("Leaderboard", 0), days, hours);
            }
        }
    }
}
