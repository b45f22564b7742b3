/*
 * Contract for a leaderboards service: ReportScore and both GetScores variants report completion
 * through a SolnoLioCommandResult, and GetScoreData returns a list of GameLeaderboard entries.
 */
using System.Collections.Generic;
using UnityEngine;

public interface BackendLeaderboardsBase {
    bool IsWaitingResponse();
    void ReportScore(string categoryId, int score, int playerLevel, SolnoLioCommandResult onCmdResult);
    void GetScores(string categoryId, int startPos, int count, LeaderboardTime timeScope, SolnoLioCommandResult onCmdResult);
    void GetScoresFriends(string categoryId, LeaderboardTime timeScope, string[] friendList, SolnoLioCommandResult onCmdResult);
    List<GameLeaderboard> GetScoreData();
    void ShowDashboard();
}
