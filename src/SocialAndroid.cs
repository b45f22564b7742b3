/*
 * Implements Unity's ISocialPlatform on top of PlayGameServices, with GPSUser as the local user.
 * Each asynchronous request (achievement unlock, score submit and score load) stores the callback
 * in a field, attaches a success handler and a failure handler to GPGManager, and starts the call.
 * Whichever handler fires detaches both handlers and reports the result. One field holds the
 * callback for each request type, so only the most recent pending callback of each kind is kept.
 * Achievement loading is synchronous, and several interface members are empty or return fixed
 * values.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class SocialAndroid : ISocialPlatform {

    private Action<bool> onSubmitScore;
    private Action<bool> onSubmitAchievement;
    private Action<IScore[]> onLoadScores;
    private ILocalUser user;

    public SocialAndroid()
    {
        this.user = new GPSUser();
    }

    public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
    {

    }

    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        this.onSubmitAchievement = callback;
        GPGManager.unlockAchievementSucceededEvent += OnUnlockAchievementSuccess;
        GPGManager.unlockAchievementFailedEvent += OnUnlockAchievementFailed;
        // The progress argument is not passed on, so the achievement is unlocked outright whatever
        // value was reported.
        PlayGameServices.unlockAchievement(achievementID, true);
    }
    
    void OnUnlockAchievementSuccess(string arg1, bool arg2)
    {
        // Both handlers are detached before reporting, so a later ReportProgress starts from a
        // clean subscription.
        GPGManager.unlockAchievementSucceededEvent -= OnUnlockAchievementSuccess;
        GPGManager.unlockAchievementFailedEvent -= OnUnlockAchievementFailed;
        if (this.onSubmitAchievement != null)
        {
            this.onSubmitAchievement(true);
        }
    }
    
    void OnUnlockAchievementFailed(string arg1, string arg2)
    {
        GPGManager.unlockAchievementSucceededEvent -= OnUnlockAchievementSuccess;
        GPGManager.unlockAchievementFailedEvent -= OnUnlockAchievementFailed;
        if (this.onSubmitAchievement != null)
        {
            this.onSubmitAchievement(false);
        }
    }
    
    public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
    {

    }
        
    public void LoadAchievements(Action<IAchievement[]> callback)
    {
        var list = PlayGameServices.getAllAchievementMetadata();

        // A null or empty metadata list yields a null array, not an empty one. Otherwise three
        // metadata entries, for example, become a three-element GPGSAchievement array that reaches
        // the callback within the same call.
        if (list != null && list.Count > 0)
        {
            IAchievement[] achievements = new GPGSAchievement[list.Count];
            for (int i = 0; i < list.Count; i++)
                achievements[i] = new GPGSAchievement(list[i]);
            callback(achievements);
        }else{
            callback(null);
        }
    }
    
    public IAchievement CreateAchievement()
    {
        return null;
    }
    
    public void ReportScore(long score, string board, Action<bool> callback)
    {
        this.onSubmitScore = callback;
        GPGManager.submitScoreSucceededEvent += OnSubmitScoreSuccess;
        GPGManager.submitScoreFailedEvent += OnSubmitScoreFailed;
        PlayGameServices.submitScore(board, score);
    }
    
    void OnSubmitScoreSuccess(string arg1, Dictionary<string, object> arg2)
    {
        GPGManager.submitScoreSucceededEvent -= OnSubmitScoreSuccess;
        GPGManager.submitScoreFailedEvent -= OnSubmitScoreFailed;
        if (this.onSubmitScore != null)
        {
            this.onSubmitScore(true);
        }
    }
    
    void OnSubmitScoreFailed(string arg1, string arg2)
    {
        GPGManager.submitScoreSucceededEvent -= OnSubmitScoreSuccess;
        GPGManager.submitScoreFailedEvent -= OnSubmitScoreFailed;
        if (this.onSubmitScore != null)
        {
            this.onSubmitScore(false);
        }
    }


	public void LoadScores(string leaderboardID, Action<IScore[]> callback)
	{
		GPGManager.loadScoresSucceededEvent += OnLoadScoresSuccess;
		GPGManager.loadScoresFailedEvent += OnLoadScoresFailed;

		onLoadScores = callback;
		// Loads all-time scores for the leaderboard, and the results arrive through
		// OnLoadScoresSuccess or OnLoadScoresFailed.
		PlayGameServices.loadScoresForLeaderboard(leaderboardID, GPGLeaderboardTimeScope.AllTime, true, false);
	}

	void OnLoadScoresSuccess(List<GPGScore> obj)
	{
		GPGManager.loadScoresSucceededEvent -= OnLoadScoresSuccess;
		GPGManager.loadScoresFailedEvent -= OnLoadScoresFailed;

		if (this.onLoadScores != null)
		{
			// Each GPGScore is wrapped one-to-one in list order. An empty list gives an empty
			// array, while a failure gives null.
			GPGSScore[] achievements = new GPGSScore[obj.Count];
			for (int i = 0; i < achievements.Length; i++)
			{
				achievements[i] = new GPGSScore(obj[i]);
			}
			this.onLoadScores(achievements);
		}
	}

	void OnLoadScoresFailed (string arg1, string arg2)
	{
		GPGManager.loadScoresSucceededEvent -= OnLoadScoresSuccess;
		GPGManager.loadScoresFailedEvent -= OnLoadScoresFailed;
		if (this.onLoadScores != null)
			onLoadScores(null);
	}
    
    public ILeaderboard CreateLeaderboard()
    {
        return null;
    }
    
    public void ShowAchievementsUI()
    {
        PlayGameServices.showAchievements();
    }
    
    public void ShowLeaderboardUI()
    {
        PlayGameServices.showLeaderboards();
    }
    
    public void Authenticate(ILocalUser user, Action<bool> callback)
    {
        // The user argument is ignored, and sign-in always goes through the GPSUser created in the
        // constructor.
        this.user.Authenticate(callback);
    }
    
    public void LoadFriends(ILocalUser user, Action<bool> callback)
    {

    }
    
    public void LoadScores(ILeaderboard board, Action<bool> callback)
    {

    }
        
    public bool GetLoading(ILeaderboard board)
    {
        return false;
    }

    public void Logout()
    {
        if (this.user != null)
        {
            // Clears the stored sign-in flag, signs out of the service and then calls onSignOff
            // directly. The cast holds because the constructor always stores a GPSUser.
            PlayerPrefsWrapper.SetInt("LoginGPGS", 0);
            PlayGameServices.signOut();
            ((GPSUser)this.user).onSignOff();
        }
    }

    public ILocalUser localUser
    {
        get { return this.user; }
    }

}
