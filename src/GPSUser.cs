/*
 * Adapts Play Games Services data to Unity's social interfaces. GPGSAchievement and GPGSScore wrap
 * achievement metadata and leaderboard scores, and GPSUser acts as the local user. GPSUser loads
 * the saved SocialUserData when it is constructed, so id, userName and avatarUrl have values
 * before any sign-in. Authenticate stores the callback and starts sign-in, and a GPGManager
 * success or failure event then completes it.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPGSAchievement : IAchievement {
	public GPGSAchievement(GPGAchievementMetadata meta)
	{
		id = meta.achievementId;
		percentCompleted = meta.progress;
	}

	//implementation of IAchievement
	public void ReportProgress(Action<bool> callback){}
	public string id{get;set;}
	public double percentCompleted{get;set;}
	/// <summary>
	/// True only when progress is exactly 100, so a value such as 99.9 or 100.5 does not count as
	/// completed.
	/// </summary>
	public bool completed{get{return percentCompleted == 100;}}
	public bool hidden{get;set;}
	public DateTime lastReportedDate{get;set;}
}

public class GPGSScore : IScore {

	private GPGScore score;

	public GPGSScore(GPGScore s)
	{
		this.score = s;
	}

	public GPGScore Score
	{
		get
		{return score;}
	}

	public void ReportScore (Action<bool> callback)
	{
	}

	public string leaderboardID {
		get;
		set;
	}

	public string displayName
	{
		get{ return score.displayName;}
	}

	/// <summary>
	/// The wrapped score is cast to long on read, and writes go straight into the wrapped GPGScore.
	/// </summary>
	public long value {
		get
		{ return (long) score.value;}
		set
		{ score.value = value;}
	}

	public DateTime date {
		get;
		set;
	}

	public string formattedValue {
		get
		{ return score.formattedScore;}
	}
	
	public string userID {
		get
		{ return score.playerId;}
	}

	public int rank {

		get
		{ return (int) score.rank;}
	}
}

public class GPSUser : ILocalUser, IUserProfile {
	private Action<bool> authenticateCallback;
	private string userId = string.Empty;

	private bool isLoggedIn = false;
	private GPGPlayerInfo info;
	private SocialUserData userData;

	public GPSUser()
	{
		userData = new SocialUserData();
		userData.Load();

		// These handlers stay attached for the life of the object, so a sign-in or sign-out event
		// updates this user even when Authenticate did not start it.
		GPGManager.authenticationSucceededEvent += onAuthSuccess;
		GPGManager.userSignedOutEvent += onSignOff;
	}

	public SocialUserData UserData
	{
		get{ return userData; }
	}

	public void onSignOff()
	{
		Debug.Log("onSignOff");
		PlayerPrefsWrapper.SetInt("LoginGPGS", 0);
		isLoggedIn = false;
	}

	public void Authenticate(Action<bool> callback)
	{
		Debug.Log("Authenticating...");
		authenticateCallback = callback;
		// The failure handler is attached for each attempt and detached again by whichever of
		// onAuthSuccess or onAuthFail runs.
		GPGManager.authenticationFailedEvent += onAuthFail;
		PlayGameServices.authenticate();
	}
	
	private void onAuthSuccess(string obj)
	{	
		Debug.Log("onAuthSuccess");
		GPGManager.authenticationFailedEvent -= onAuthFail;
		
		isLoggedIn = true;
		userId = obj;
		info = PlayGameServices.getLocalPlayerInfo();

		// A fresh SocialUserData replaces the one loaded in the constructor, so any field not set
		// here keeps its default. Save persists it for the next constructor's Load.
		this.userData = new SocialUserData();
		this.userData.Id = info.playerId;
		this.userData.Name = info.name;
		this.userData.Gender = "male";
		this.userData.Picture = "https://www.google.com/s2/photos/profile/"+ info.playerId;
		this.userData.Save();	
		GamePlayer.FacebookPlayerId = userData.Id;
		GamePlayer.PlayerId = userData.Id;
		GamePlayer.PlayerName = userData.Name;
		GamePlayer.PlayerPicture = userData.Picture;
		// Gender was set to "male" just above, so the male flag passed here is true.
		SolnoLioPlayerInfoManager.Instance.AddPlayerInfo(
			userData.Id, 
			SystemInfo.deviceUniqueIdentifier,
			userData.Name, 
			userData.Username, 
			userData.Gender.ToLower() == "male", 
			userData.Birthday, 
			userData.Email,
			userData.Location,
			userData.LocationId
			);
		PlaynomicsManager.SendUserInfo(userData);
		PlayerPrefsWrapper.SetInt("LoginGPGS", 1);
		// The callback runs last, so by the time it fires GamePlayer and the saved data already
		// hold the new player.
		if (authenticateCallback != null)
		{		    
			authenticateCallback(true);
		}
	}
	
	private void onAuthFail(string obj)
	{	
		Debug.Log("onAuthFail");
		GPGManager.authenticationFailedEvent -= onAuthFail;
		
		isLoggedIn = false;
		if (authenticateCallback != null)
		{
			authenticateCallback(false);
		}
	}

	public void LoadFriends(Action<bool> callback) {}

	public IUserProfile[] friends {
		get {
			return null;
		}
	}

	/// <summary>
	/// Reads the live sign-in state from PlayGameServices and ignores the flag that the event
	/// handlers set.
	/// </summary>
	public bool authenticated {
		get {
			return PlayGameServices.isSignedIn();
		}
	}

	public bool underage {
		get {
			return false;
		}
	}

	public string userName {
		get {
			return this.userData.Name;
		}
	}

	public string id {
		get {
			return this.userData.Id;
		}
	}

	public bool isFriend {
		get {
			return false;
		}
	}

	public UserState state {
		get {
			return UserState.Offline;
		}
	}

	public Texture2D image {
		get {
			return null;
		}
	}

	public string avatarUrl {
		get {
			return this.userData.Picture;
		}
	}
}
