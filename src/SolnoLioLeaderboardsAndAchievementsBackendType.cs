using UnityEngine;

public enum SolnoLioLeaderboardsAndAchievementsBackendType {
	NONE,
	GAMECENTER,
    GARVARO
}
