using GarvaRo.SimpleJSON;
using UnityEngine;
using Debuger;

/// <summary>
/// Reward given for finishing a mission.
/// </summary>
public enum MissionRewardType
{
	None,
	Skullies,
}
