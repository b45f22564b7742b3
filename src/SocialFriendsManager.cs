/*
 * Keeps a list of social friends built from a leaderboard's scores and raises
 * OnFacebookFriendsLoaded each time the list is rebuilt. Requests go out at start if the user is
 * already signed in, on the GPGManager authentication event, and when the app regains focus.
 * Results arrive in OnScores, which hands them to LoadFriends. In the editor, the separate
 * fakeFriends list, which is created empty, is used instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialFriendsManager : MonoBehaviorSingletonCreate<SocialFriendsManager>
{
    List<SocialUserFriend> friends;

    bool friendsLoaded;
    ILeaderboard globalLeaderboard;

    List<SocialUserFriend> fakeFriends;

    public bool FriendsLoaded

    {
        get
        {
            return this.friendsLoaded;
        }
    }

    public event Action OnFacebookFriendsLoaded;

    protected override void Initialize()
    {
        base.Initialize();

        this.friends = new List<SocialUserFriend>();
        // Removing the handler before adding it keeps a single subscription if Initialize runs
        // again.
        GPGManager.authenticationSucceededEvent -= this.OnAuth;
        GPGManager.authenticationSucceededEvent += this.OnAuth;

        if (Social.localUser.authenticated)
		{
			this.RequestFriends();
		}

        if (Application.isEditor)
        {
            // debug: fake friends
            LoadFriends(GetFakeFriends().ToArray());
        }
    }

    public void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            this.RequestFriends();
        }
    }

    void OnAuth(string userId)
    {
		RequestFriends ();
    }

    public void RequestFriends()
    {
        if (Application.isEditor)
        {
            LoadFriends(GetFakeFriends().ToArray());

            return;
        }

        if (Social.localUser.authenticated)
        {
			Social.LoadScores("LEADERBOARD_ID_PLACEHOLDER", OnScores);
        }
    }

    void OnScores(IScore[] iScores)
    {
        GPGSScore[] scores = (GPGSScore[])(object)iScores;

		if (scores != null)
			Debug.Log ("Scores result: " + scores + " - " + scores.Length);
		else
			Debug.Log ("Scores result: " + scores);

		// A null or empty result leaves the previous list and the loaded flag as they were.
		if (scores !=null  && scores.Length > 0)
		{
            SocialUserFriend[] friendsArray = new SocialUserFriend[scores.Length];
            for (int i = 0; i < scores.Length; i++)
            {
                friendsArray[i] = new SocialUserFriend();
                friendsArray[i].Id = scores[i].Score.playerId;
                friendsArray[i].Name = scores[i].Score.displayName;
                // The picture is built by appending the player id to a fixed profile-photo URL
                // prefix.
                friendsArray[i].Picture = "https://www.google.com/s2/photos/profile/" + scores[i].Score.playerId;
            }

            LoadFriends(friendsArray);
        }
    }

    void LoadFriends(SocialUserFriend[] friendArray)
    {
        this.friendsLoaded = true;

        // The list is cleared and refilled in place, so callers holding the list from GetFriends
        // see the new contents.
        this.friends.Clear();

        if (friendArray != null)
        {
            foreach (SocialUserFriend f in friendArray)
            {
                // The signed-in user's own score is left out.
                if (f.Id != Social.localUser.id)
                {
                    this.friends.Add(f);
                }
            }
        }

        if (OnFacebookFriendsLoaded != null)
            OnFacebookFriendsLoaded();
    }


    /// <summary>
    /// Returns at once with whatever is already loaded. forceCheck requests only when the list is
    /// empty, while forceUpdate requests regardless. New results arrive later through OnScores and
    /// the event.
    /// </summary>
    public List<SocialUserFriend> GetFriends(bool forceCheck = false, bool forceUpdate = false)
    {
        if (Application.isEditor)
        {
            return GetFakeFriends();
        }

        if ((forceCheck && this.friends.Count == 0) || forceUpdate)
        {
            RequestFriends();
        }

        return this.friends;
    }

    public SocialUserFriend GetFriend(string id)
    {
        // Returns null when no friend has that id.
        return this.friends.Find((x) => x.Id == id);
    }


    private List<SocialUserFriend> GetFakeFriends()
    {
        LoadFakeFriends();
        return this.fakeFriends;
    }

    private void LoadFakeFriends()
    {
        if (this.fakeFriends == null)
        {
            this.fakeFriends = new List<SocialUserFriend>();
        }
    }
}
