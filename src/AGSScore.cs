/*
 * Adapts AGSScore objects to Unity's IScore and turns AGSProfilesClient profile events into
 * Unity's ILocalUser. Social_AGSUser loads a SocialUserData when it is built and subscribes to the
 * alias-received and alias-failed events. Authenticate stores the callback and requests the local
 * profile. Whichever event fires then sets the login flag and calls that stored callback. On
 * success the profile id and alias go into the user data, which is saved, copied into GamePlayer's
 * static fields and sent to SolnoLioPlayerInfoManager and PlaynomicsManager before the callback
 * runs.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Social_AGSScore : IScore
{
    /// <summary>
    /// The wrapped score; value, formattedValue, userID and rank all read through to it, so
    /// constructing with a null s makes those getters throw.
    /// </summary>
    private AGSScore score;

    public Social_AGSScore( AGSScore s )
    {
        score = s;
    }

    public void ReportScore(Action<bool> callback) 
    {
    }

    /// <summary>
    /// leaderboardID and date are plain auto-properties held only in this adapter; they are not
    /// read from or written to the wrapped score.
    /// </summary>
    public string leaderboardID 
    {
        get;set;
    }
    public long value 
    { 
        get{ return score.scoreValue;}
        // Setting value writes straight into the wrapped AGSScore, so anyone else holding that
        // object sees the change.
        set { score.scoreValue = value; }
    }
    public DateTime date 
    { 
        get; 
        set; 
    }
    public string formattedValue { 
        get{ return score.scoreString;}
    }
    public string userID { get{ return score.playerAlias;} }
    public int rank  {
        get{ return  score.rank; }
    }
}

public class Social_AGSUser : ILocalUser, IUserProfile
{
    /// <summary>
    /// Only the latest Authenticate callback is kept; if Authenticate is called twice before an
    /// event arrives, only the second callback is invoked.
    /// </summary>
    private Action<bool> authenticateCallback;
    private bool isLoggedIn;
    private AGSProfile info;
    
    private SocialUserData userData;
    
    private string userId = string.Empty;
    
    public Social_AGSUser()
    {        
        userData = new SocialUserData();
        userData.Load();
        
        // These static event subscriptions are made per instance and are not removed in this
        // class, so every instance constructed handles every later alias event.
        AGSProfilesClient.PlayerAliasReceivedEvent += onAuthSuccess;
        AGSProfilesClient.PlayerAliasFailedEvent += onAuthFail;
    }
    
    public SocialUserData UserData{
        get{ return userData; }
    }
    
    public void onSignOff()
    {        
        Debug.Log ("onSignOff");
        isLoggedIn = false;
    }
    
    public void Authenticate (Action<bool> callback)
    {        
        Debug.Log ("Authenticating...");
        
        authenticateCallback = callback;
        
        AGSProfilesClient.RequestLocalPlayerProfile();
    }
    
    private void  onAuthSuccess( AGSProfile obj )
    {
        Debug.Log ("onAuthSuccess");
        
        isLoggedIn = true;
        
        userId = obj.playerId;
        info = obj;
        
        // Id and Name are replaced only when the profile supplies a non-empty value; otherwise the
        // values loaded from storage in the constructor stay.
        if( info.playerId != null && info.playerId != string.Empty ) userData.Id = info.playerId;
        if( info.alias != null && info.alias != string.Empty ) userData.Name = info.alias;
        userData.Gender = "male";
        
        userData.Save();
        
        GamePlayer.FacebookPlayerId = userData.Id;
        GamePlayer.PlayerId = userData.Id;
        GamePlayer.PlayerName = userData.Name;
        GamePlayer.PlayerPicture = userData.Picture;
        
        // Gender was set to "male" just above, so the boolean gender argument passed here is true.
        SolnoLioPlayerInfoManager.Instance.AddPlayerInfo( userData.Id, SystemInfo.deviceUniqueIdentifier, userData.Name, userData.Username,
            userData.Gender.ToLower()=="male", userData.Birthday, userData.Email, userData.Location, userData.LocationId );

        PlaynomicsManager.SendUserInfo( userData );
        
        // The callback runs last, after saving and propagation, so a caller reacting to true
        // already sees GamePlayer filled in.
        if(authenticateCallback!=null) authenticateCallback(true);
    }
    
    private void  onAuthFail( string obj )
    {
        Debug.Log ("onAuthFail");
        
        isLoggedIn = false;
        
        if(authenticateCallback!=null) authenticateCallback(false);
    }
    
    public void LoadFriends(Action<bool> callback)
    {        
    }
    
    /// <summary>
    /// friends returns null rather than an empty array, and LoadFriends never invokes its callback.
    /// </summary>
    public IUserProfile[] friends 
    { 
        get{return null;} 
    }
    
    public bool authenticated 
    { 
        get{return isLoggedIn;} 
    }
    
    public bool underage 
    { 
        get{return false;} 
    }
    public string userName 
    { 
        get{return userData.Name;} 
    }
    public string id 
    { 
        get{return userData.Id;} 
    }
    public bool isFriend 
    { 
        get{return false;} 
    }
    public UserState state 
    { 
        get{ return UserState.Offline; } 
    }
    public Texture2D image 
    { 
        get{return null;} 
    }
    public string avatarUrl{
        get{return userData.Picture;}
    }
}
