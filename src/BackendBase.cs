/*
 * Contract for a player sign-in service; AuthenticatePlayer takes one callback for its result and
 * another for logout.
 */
using UnityEngine;
public interface BackendBase {
    bool IsServiceAvailable();
    bool IsWaitingResponse();
    void AuthenticatePlayer(string[] info, SolnoLioCommandResult onCmdResult, SolnoLioCommandResult onCmdLogOut);  
    void Logout();
    bool IsPlayerAuthenticated();
    string GetPlayerName();
}
