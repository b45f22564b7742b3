/*
 * Mission reward kinds: None 0, Skullies 1.
 */
using UnityEngine;

public enum MissionRewardType
{
	None,
	Skullies,
}
