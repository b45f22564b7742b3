/*
 * Shows the next score target during a run: the lowest friend score above the player's current
 * score, or the player's own highscore, with a picture. Initialize runs once, from OnEnable or
 * Start, and only when the game mode allows it. With an authenticated social user it loads
 * friends, queries their leaderboard scores and caches them. Otherwise it falls back to the own
 * highscore with the offline image. RefreshClosestHighscore picks the target and requests its
 * image. Update applies the loaded texture and plays the intro. Once the score passes the target
 * it plays the outro, which for logged-in users leads to a fresh target. It also toggles the first
 * child of TimeRewards opposite to the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendHighscore : MonoBehaviour
{
    public static int MAX_FRIENDS = 30;
    public static float SINGLEPLAYER_HIGHSCORE_TIMEOUT = 10f;

    bool show;

    /// <summary>
    /// Its first child is shown while the highscore panel is hidden and hidden when the panel
    /// starts its intro.
    /// </summary>
    public UnityEngine.Transform TimeRewards;

    public GUI3DTransition highscoreHintTransition;
    public GUI3DObject imageFriend;
    public GUI3DObject imageOffline;
    public GUI3DTransition transition;
    public GUI3DText text;

    public SocialTextureLoader texDispatcher;

    /// <summary>
    /// int.MaxValue means no friend above the current score; 0 or int.MaxValue make Update hide the
    /// panel.
    /// </summary>
    int closestHighscore;

    BackendLeaderboardsBase bl;
    Dictionary<string, SocialUserFriend> friends;

    List<FriendHighscoreData> cachedData;

    private float timeCounter;
    private bool loggedIn;
    private bool highscoreReached;
    private bool friendImageLoaded;
    private bool ownHighscore;
    private bool initialized;
    /// <summary>
    /// Set when the run starts at or above the stored highscore; it blocks the intro from OnEnable
    /// and is then cleared.
    /// </summary>
    private bool firstRun;

    private string friendURL;
    /// <summary>
    /// The URL the intro was last played for, so one loaded image triggers the intro only once
    /// until it is reset.
    /// </summary>
    private string lastFriendURL;

    private class FriendHighscoreData
    {
        public FriendHighscoreData(SocialUserFriend data, int score)
        {
            this.score = score;
            this.data = data;
        }

        public SocialUserFriend data;
        public int score;
    }

    public void Initialize()
    {
        lastFriendURL = null;
        
        // Leaves initialized false, so OnEnable tries again on later activations.
        if (!GameModeManager.ShowFriendHighscore())
        {
            
            return;
        }

        if (!initialized)
        {
            initialized = true;

            cachedData = new List<FriendHighscoreData>();

            int Score = CharHelper.GetAvatar().score.Score;
            int Highscore = CharHelper.GetAvatar().score.Highscore;
            // A fresh profile with score 0 and highscore 0 counts as a first run.
            if (Score >= Highscore)
            {
                firstRun = true;
            }



            bool authenticated = false;

            authenticated = Social.localUser.authenticated;

            if (authenticated)
            {
                loggedIn = true;
                imageOffline.SetVisible(false);
                imageFriend.SetVisible(true);
                
                Debug.Log("Friend highscore GUI started, fb user logged in");

                // Reset and friend-load handlers are only subscribed for authenticated users.
                MonoBehaviorSingleton<GameLogic>.Instance.OnResetEvent += Reset;
                MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded += LoadFriendHighscoreData;

                LoadFriendHighscoreData();
            }
            else
            {
                imageOffline.SetVisible(true);
                imageFriend.SetVisible(false);

                RefreshClosestHighscore();
                ownHighscore = true;
            }
        }
    }

    public void OnDestroy()
    {
        if (MonoBehaviorSingletonCreate<SocialFriendsManager>.IsAvailable())
        {
            MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded -= LoadFriendHighscoreData;
        }

        if (MonoBehaviorSingleton<GameLogic>.IsAvailable())
        {
            MonoBehaviorSingleton<GameLogic>.Instance.OnResetEvent -= Reset;
        }
    }

    public void Start()
    {
        Initialize();
    }

    public void Reset()
    {
        if (initialized)
        {
            lastFriendURL = null;
            highscoreReached = false;
            firstRun = false;
     
            RefreshClosestHighscore();
         
        }
    }

    protected void StartIntroIfImageLoadedOrNotLogged(bool reset)
    {
        if (transition && !firstRun)
        {

            if (!loggedIn || (loggedIn && friendImageLoaded))
            {
                if (reset)
                {
                    transition.Reset();
                }
                // Logged-in users wait for the friend picture, while offline users show at once.
                transition.StartIntroTransition(reset);
            }

        }
    }

    public void OnEnable()
    {
        if (!initialized)
        {
            Initialize();
        }
        if (initialized)
        {
            RefreshClosestHighscore();
            StartIntroIfImageLoadedOrNotLogged(true);
            // Cleared after the first intro attempt so later enables and image loads can show the
            // panel.
            firstRun = false;
        }

    }

    public void RefreshClosestHighscore()
    {
        int currentScore = CharHelper.GetAvatar().score.Score;
        int currentHighscore = CharHelper.GetAvatar().score.Highscore;

        string topImage = string.Empty;

        // The search keeps the lowest friend score strictly above the current score.
        closestHighscore = int.MaxValue;
        highscoreReached = false;

        // Score 500 with friends at 450, 700 and 900 gives 700, along with that friend's 128-pixel
        // picture.
        foreach (FriendHighscoreData friendData in cachedData)
        {
            if (friendData.score > currentScore && friendData.score < closestHighscore)
            {
                string picture = friendData.data.Picture128;

                topImage = picture;
                closestHighscore = friendData.score;
            }
        }

        // The own highscore wins when the current score is below it and the best friend target is
        // higher: with highscore 600 the 700 above becomes 600.
        if (closestHighscore > currentHighscore && currentScore < currentHighscore)
        {
            ownHighscore = true;
            closestHighscore = currentHighscore;
            SetPlayerImage();
        }
        else if (topImage != string.Empty && topImage != null)
        {
            ownHighscore = false;
            friendURL = topImage;
            texDispatcher.AddRequest(topImage);
        }
        else
        {
            // topImage is always empty in this branch, so the target is marked reached and Update
            // will not play the pass hint.
            closestHighscore = currentHighscore;

            if (string.IsNullOrEmpty(topImage))
            {
                highscoreReached = true;
            }
        }

        // Cleared so a logged-in user's intro waits for the image just requested.
        friendImageLoaded = false;

        // Offline own-highscore targets get a ten-second display timeout.
        if (ownHighscore && !loggedIn)
        {
            transition.TimerToEnd = SINGLEPLAYER_HIGHSCORE_TIMEOUT;
        }

       
        if(text)
        	text.Number = closestHighscore;
    }

    protected void SetPlayerImage()
    {
        if (loggedIn)
        {
            string picture = string.Empty;

            // A picture is only available for a GPSUser, whose avatar URL gets a "?sz=128" query;
            // other users get no picture request here.
            if (Social.localUser is GPSUser)
            {
                picture = ((GPSUser)Social.localUser).avatarUrl + "?sz=128";
            }

            if (picture != string.Empty && picture != null)
            {

                friendURL = picture;
                texDispatcher.AddRequest(picture);
                if (text)
                    text.Number = CharHelper.GetAvatar().score.Highscore;
            }
        }
    }


    public void OnScoresResult(bool finishOk, string error)
    {
        if (finishOk)
        {

            BackendLeaderboardsBase leaderboards = SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendLeaderboards();
            List<GameLeaderboard> scores = leaderboards.GetScoreData();

            // The cache is replaced only on success; on failure the old cache stays and the target
            // is still recomputed.
            cachedData.Clear();

            foreach (GameLeaderboard lb in scores)
            {
                // Leaderboard entries whose player id is not a known friend are dropped.
                if (friends.ContainsKey(lb.playerId))
                {
                    SocialUserFriend friend = friends[lb.playerId];

                    cachedData.Add(new FriendHighscoreData(friend, lb.score));
                }
            }
        }

        RefreshClosestHighscore();
    }

    public void LoadFriendHighscoreData()
    {
        if (loggedIn)
        {
            List<SocialUserFriend> friendsDataList = MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.GetFriends(false, false);

            // Keyed by friend Id, so a duplicate Id keeps the last entry.
            friends = new Dictionary<string, SocialUserFriend>();

            foreach (SocialUserFriend friend in friendsDataList)
            {
                friends[friend.Id] = friend;
            }

            bl = SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendLeaderboards();

            if (friends != null && friends.Count > 0)
            {
                List<string> keys = new List<string>();

                int i = 0;

                foreach (SocialUserFriend f in friends.Values)
                {
                    // Only the first MAX_FRIENDS (30) friends in dictionary order are queried, but
                    // every friend is kept for matching.
                    if (i++ < MAX_FRIENDS)
                    {
                        keys.Add(f.Id);
                    }
                }

                bl.GetScoresFriends("score", LeaderboardTime.ALL_TIME, keys.ToArray(), new SolnoLioCommandResult(OnScoresResult));
            }
            else
            {
                RefreshClosestHighscore();
            }
        }
    }

    public void Update()
    {
        timeCounter += Time.deltaTime;

        // The interval is configured in minutes: a value of 5 makes logged-in users request
        // friends every 300 seconds.
        if (StartupInfoManager.IsStartupInfoAvailable() && StartupInfoManager.StartupInfo != null && timeCounter > (StartupInfoManager.StartupInfo.lbQueryIntervalInMinutes * 60) && loggedIn)
        {
            timeCounter = 0;
            MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.RequestFriends();
        }

        // A requested image is handled once, when it appears in the cache; clearing friendURL
        // stops this from repeating every frame.
        if (friendURL != null && SocialTextureCacheManager.ContainsTexture(friendURL))
        {
            if (imageFriend)
            {
                Texture t = SocialTextureCacheManager.GetTexture(friendURL);

                if (t != null)
                {
                    imageFriend.ImageMaterial.mainTexture = t;
                }

                imageFriend.RefreshUV();
            }

            friendImageLoaded = true;

            // The intro replays only for a URL different from the last one shown.
            if (lastFriendURL != friendURL)
            {
                StartIntroIfImageLoadedOrNotLogged(true);

                lastFriendURL = friendURL;
            }


            friendURL = null;
        }

        int score = CharHelper.GetAvatar().score.Score;

        // Passing a nonzero, not-yet-reached target shows the highscore hint for own targets only,
        // then plays the outro. For logged-in users the outro's end refreshes the target.
        if (score > closestHighscore && closestHighscore != 0 && !highscoreReached)
        {

            if (highscoreHintTransition && ownHighscore)
            {
                highscoreHintTransition.StartIntroTransition(true);
            }

            highscoreReached = true;

            if (transition)
            {
                transition.TransitionEndEvent += OnTransitionOutro;
                transition.StartOutroTransition();

                // Clearing this lets the next target's image play the intro even if it is the same
                // URL.
                lastFriendURL = null;
            }

        }

        // A target of 0 or int.MaxValue, whether computed or displayed, means nothing to chase, so
        // the panel is reset out of view.
        if (closestHighscore == 0 || text.Number == 0 || closestHighscore == int.MaxValue || text.Number == int.MaxValue)
        {
            if (transition.CurrentState != GUI3DTransition.States.Hide)
            {
                transition.Reset();
            }
        }

        // The show flag keeps each toggle of the TimeRewards child to one change per panel state
        // switch.
        if (transition.CurrentState == GUI3DTransition.States.Hide && !show)
        {
            print("show");
            show = true;
            TimeRewards.GetChild(0).gameObject.SetActive(true);
        }
        else if (transition.CurrentState == GUI3DTransition.States.IntroTransition && show)
        {
            print("hide");
            show = false;
            TimeRewards.GetChild(0).gameObject.SetActive(false);
        }

    }

    public void OnTransitionOutro(GUI3DOnTransitionEndEvent evt)
    {
        // Unsubscribing keeps the refresh to one run per pass, since the handler is added again
        // each time a target is passed.
        transition.TransitionEndEvent -= OnTransitionOutro;

        if (loggedIn)
        {
            RefreshClosestHighscore();
        }
    }
}
