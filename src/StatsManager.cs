using UnityEngine;

/// <summary>
/// Logs game events to the statistics service (SolnoLioStatSystemType). No statistics service is
/// part of this build, so the events go to the log only.
/// </summary>
public class StatsManager
{
	public static void LogEvent(StatVar statVar, string value)
	{
		Debug.Log("StatsManager.LogEvent: " + statVar + " " + value);
	}
}
