/*
 * At Start, chooses the leaderboard and achievement backend for the current platform. It then
 * initialises that backend with this object's achievement and leaderboard components and the
 * editor test player name.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SolnoLioConfig : MonoBehaviour {
    public SolnoLioLeaderboardsAndAchievementsBackendType lbAndAchsAndroid;
    public SolnoLioLeaderboardsAndAchievementsBackendType lbAndAchsEditor;
    public SolnoLioWebDataStoreType webDSAndroid;
    public SolnoLioWebDataStoreType webDSEditor;
    public SolnoLioStatSystemType statAndroid;
	public SolnoLioStatSystemType statOuya;

    public SolnoLioStatSystemType statEditor;
    public string editorTestPlayerName = "default";

    // Use this for initialization
    void Start() {
        SolnoLioLeaderboardsAndAchievementsBackendType type;
        // The editor is checked before the platform, so play mode in the editor uses
        // lbAndAchsEditor, and any build other than Android gets NONE.
        if(Application.isEditor) {
            type = this.lbAndAchsEditor;
        } else if(Application.platform == RuntimePlatform.Android) {
            type = this.lbAndAchsAndroid;
        } else {
            type = SolnoLioLeaderboardsAndAchievementsBackendType.NONE;
        }

        SolnoLioLeaderboardsAndAchievementsBackEnd.Init(type, GetComponent<SolnoLioAchievements>(), GetComponent<SolnoLioLeaderboards>(), this.editorTestPlayerName);
    }
}
