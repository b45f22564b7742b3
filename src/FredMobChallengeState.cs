using GarvaRo.SimpleJSON;
using UnityEngine;
using Debuger;

/// <summary>
/// Challenge lifecycle states; the values come from the server.
/// </summary>
public enum FredMobChallengeState{
	OPEN = 0,
	QUALIFIED,
	CLOSED,
	HIDDEN,
	OPEN_FUTURE,
	EXPIRED
}
