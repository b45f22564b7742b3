/*
 * Contract for an achievements service whose load and unlock results come back through the
 * delegates passed in.
 */
using UnityEngine;
public interface BackendAchievementsBase {
    bool IsWaitingResponse();
    void LoadAchievements(SolnoLioLoadAchievementsResult onLoadAchievementRes);
    void UnlockAchievement(string id, SolnoLioCommandResult onCmdResult);
    void ResetAchievements();
    void ShowDashboard();
}
