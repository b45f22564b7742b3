/*
 * Challenge states numbered from OPEN 0 through EXPIRED 5.
 */
using UnityEngine;

public enum FredMobChallengeState{
	OPEN = 0,
	QUALIFIED,
	CLOSED,
	HIDDEN,
	OPEN_FUTURE,
	EXPIRED
}
