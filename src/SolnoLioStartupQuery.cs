using System;
using UnityEngine;

/// <summary>
/// Asks the game's backend for the startup info (all of it, or only the mobs part). The backend is
/// not part of this build, so every query answers false with no info, and the callers keep their
/// cached copy.
/// </summary>
public class SolnoLioStartupQuery
{
	public static void SendStartupInfo(FredMobLanguage language, Action<bool, StartupInfo> onStartupInfo)
	{
		Debug.Log("SolnoLioStartupQuery.SendStartupInfo: no startup backend");
		onStartupInfo(false, null);
	}

	public static void SendStartupInfoFredMobsOnly(FredMobLanguage language, Action<bool, StartupInfo> onStartupInfo)
	{
		Debug.Log("SolnoLioStartupQuery.SendStartupInfoFredMobsOnly: no startup backend");
		onStartupInfo(false, null);
	}
}
