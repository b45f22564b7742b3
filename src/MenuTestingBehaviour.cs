/*
 * Draws an immediate-mode test panel every frame that drives the active social platform:
 * authenticate, load friends, load and submit achievements, submit a score, and page through the
 * "Friends" leaderboard. Each button starts an asynchronous platform call. Its callback stores the
 * results in fields that the next OnGUI pass reads and draws. Every callback overwrites
 * _lastError, so only the latest outcome is shown. The left column holds the profile, buttons,
 * friends and achievements. The right column, at x 380, holds achievement submission, score entry
 * and the leaderboard page.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MenuTestingBehaviour : MonoBehaviour {
    private const string LeaderboardID = "Friends";
    /// <summary>
    /// Used both as the number of scores requested per page and as the step for the Top, Previous
    /// and Next buttons.
    /// </summary>
    private const int ScorePageSize = 8;

    private string _lastError = string.Empty;
    private IAchievementDescription[] _achievementDescriptions;
    private IAchievement[] _achievements;

    /// <summary>
    /// Raw text field contents, kept between frames and parsed only when Submit Score is pressed.
    /// </summary>
    private string _newScore = "10";
    private IScore[] _scores;
    private IUserProfile[] _scoreUsers;
    private string _loadedRanking = string.Empty;
    /// <summary>
    /// Starts at from 0, count 8; the paging buttons replace it with a new Range before each
    /// DoLoadScores call.
    /// </summary>
    private Range _range = new Range(0, ScorePageSize);


    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Layout is cumulative: y grows as each element is drawn, so variable-length lists such as
    /// friends and achievements push everything below them in the same column.
    /// </summary>
    void OnGUI() {
        int x = 30;
        int y = 20;
        int rowHeight = 40;
        int buttonHeight = 35;

        //User profile
        GUI.DrawTexture(new Rect(x, y, rowHeight, rowHeight), Social.Active.localUser.image);
        GUI.Label(new Rect(x + rowHeight + 20, y, 350, 30), Social.Active.localUser.userName);
        GUI.Label(new Rect(x + rowHeight + 20, y+ rowHeight/2, 350, 30), Social.Active.localUser.authenticated ? "Status: authenticated" : "Status: disconnected");

        //Last error
        y += rowHeight;
        var cachedColor = GUI.color;
        GUI.color = Color.red;
        GUI.Label(new Rect(x, y, 350, rowHeight * 2), _lastError ?? string.Empty);
        GUI.color = cachedColor;

        y += rowHeight;

        // UI (Authenticate, etc.)
        if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Authenticate")) {
            Social.Active.localUser.Authenticate((result) => { _lastError = result ? string.Empty : "Failed to authenticate"; });
        }

        y += rowHeight;
        if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Load friends")) {
            Social.Active.localUser.LoadFriends((result) => { _lastError = result ? string.Empty : "Failed to load friends"; });
        }

        //Load achievements
        y += rowHeight;
        if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Load achievements")) {
            // Descriptions are loaded first, and player progress is requested only once they
            // arrive; _achievements is cleared in between so the achievement list stays hidden
            // until both arrays are present.
            Social.Active.LoadAchievementDescriptions((achievementDescriptions) => {
                _lastError = achievementDescriptions != null ? string.Empty : "Failed to load achievement descriptions";
                _achievementDescriptions = achievementDescriptions;
                _achievements = null;
                if (_achievementDescriptions != null) {
                    Social.Active.LoadAchievements((achievements) => {
                        _lastError = achievements != null ? string.Empty : "Failed to load achievements";
                        _achievements = achievements;
                    });
                }
            });
        }

        y += rowHeight;
        //Show friends
        foreach (var f in Social.Active.localUser.friends) {
            GUI.DrawTexture(new Rect(x, y, rowHeight, rowHeight), f.image);
            GUI.Label(new Rect(x + rowHeight + 20, y, 350, 30), f.userName);
            GUI.Label(new Rect(x + rowHeight + 20, y + rowHeight / 2, 350, 30), f.state.ToString());

            y += rowHeight;
        }

        //Show achievements
        if (_achievementDescriptions != null && _achievements != null) {
            foreach (var ad in _achievementDescriptions) {
                var a = GetAchievement(ad.id);

                GUI.DrawTexture(new Rect(x, y, rowHeight, rowHeight), ad.image);
                GUI.Label(new Rect(x + rowHeight + 20, y, 350, 30), ad.title);
                // A completed achievement shows "YOU GOT IT!"; otherwise its percentCompleted is
                // shown, or 0 when the player has no record for that id.
                GUI.Label(new Rect(x + rowHeight + 20, y + rowHeight / 3, 350, 30), a != null && a.completed ? "YOU GOT IT!" : ("Progress: " + ((a != null) ? a.percentCompleted : 0) + "%"));
                GUI.Label(new Rect(x + rowHeight + 20, y + 2 * rowHeight / 3, 350, 30), ad.achievedDescription);

                // Achievement rows are 60 px rather than 40 because each holds three text lines
                // placed at thirds of the row.
                y += rowHeight + 20;
            }
        }

        //Submit achievement
        y = 20 + rowHeight;
        x = 380;
        if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Achieve something")) {
            _lastError = _achievementDescriptions != null ? string.Empty : "No achievements loaded";
            if (_achievementDescriptions != null) {
                var a = Social.Active.CreateAchievement();
                // The first description whose achievement is missing or not completed, or null
                // once every one is completed.
                a.id = FindNonCompletedAchievementID();
                // Reporting 100 percent completes the chosen achievement in a single step.
                a.percentCompleted = 100.0;

                _lastError = a.id != null ? string.Empty : "All achievements are gained";
                if (a.id != null) {
                    a.ReportProgress((result) => {
                        _lastError = result ? "Achievement submitted" : "Failed to submit achievement";
                        // Reloads progress so the labels update; on success this replaces
                        // "Achievement submitted" with an empty message.
                        Social.Active.LoadAchievements((achievements) => {
                            _lastError = achievements != null ? string.Empty : "Failed to load achievements";
                            _achievements = achievements;
                        });
                    });
                }
            }
        }

        //Submit score
        y += rowHeight;
        y += rowHeight / 3;
        _newScore = GUI.TextField(new Rect(x, y, 250, 30), _newScore);

        y += rowHeight;
        if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Submit Score")) {
            long ns;
            // Only positive whole numbers are sent: "0", "-5" or "abc" give the invalid-value
            // message.
            if (long.TryParse(_newScore, out ns) && ns > 0) {
                Social.Active.ReportScore(ns, LeaderboardID, (result) => { _lastError = result ? "Score submitted!" : "Failed to submit score"; });
            } else {
                _lastError = "Invalid score value to submit!";
            }
        }

        //Load scores
        y += rowHeight;
        GUI.Label(new Rect(x, y, 250, 30), _loadedRanking);

        y += rowHeight / 2;
        if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Load Scores")) {
            DoLoadScores();
        }

        y += rowHeight;

        // Top appears only past the second page: from 16 shows it, but from 8 does not, because
        // Previous already returns there to 0.
        if (_scores != null && _scoreUsers != null && _range.from > ScorePageSize) {
            if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Top")) {
                _range = new Range(0, ScorePageSize);
                DoLoadScores();
            }
            y += rowHeight;
        }

        if (_scores != null && _scoreUsers != null && _range.from > 0) {
            if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Previous Range")) {
                // Steps back one page, clamped at zero: from 16 becomes 8, and from 5 becomes 0.
                _range = new Range((_range.from > ScorePageSize) ? (_range.from - ScorePageSize) : 0, ScorePageSize);
                DoLoadScores();
            }
            y += rowHeight;
        }

        // Next appears only when the last page came back full, for example 8 scores for count 8; a
        // short page hides it.
        if (_scores != null && _scoreUsers != null && _scores.Length >= _range.count) {
            if (GUI.Button(new Rect(x, y, 250, buttonHeight), "Next Range")) {
                _range = new Range(_range.from + ScorePageSize, ScorePageSize);
                DoLoadScores();
            }
            y += rowHeight;
        }

        //Show scores
        if (_scores != null && _scoreUsers != null) {
            for (int i = 0; i < _scores.Length; ++i) {
                var s = _scores[i];

                // Each score is paired with the user at the same index in _scoreUsers.
                GUI.DrawTexture(new Rect(x, y, rowHeight, rowHeight), _scoreUsers[i].image);
                // Rank is zero-based, so rank 0 is shown as "1.".
                GUI.Label(new Rect(x + rowHeight + 20, y, 350, 30), "> " + (s.rank + 1) + ". " + s.formattedValue);
                GUI.Label(new Rect(x + rowHeight + 20, y + rowHeight / 2, 350, 30), _scoreUsers[i].userName);
                y += rowHeight;
            }
        }
    }

    /// <summary>
    /// Linear search by id; returns null when progress is not loaded or no entry matches.
    /// </summary>
    private IAchievement GetAchievement(string id) {
        if (_achievements == null) {
            return null;
        }

        foreach (var a in _achievements) {
            if (a.id == id) {
                return a;
            }
        }
        return null;
    }

    /// <summary>
    /// Needs both arrays and walks them in description order, so the earliest unfinished
    /// description is chosen.
    /// </summary>
    private string FindNonCompletedAchievementID() {
        if (_achievements == null) {
            return null;
        }

        if (_achievementDescriptions == null) {
            return null;
        }

        foreach (var ad in _achievementDescriptions) {
            var a = GetAchievement(ad.id);
            if (a == null || !a.completed) {
                return ad.id;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds an array parallel to scores, with one userID per score in the same order; null or
    /// empty input gives an empty array.
    /// </summary>
    private static string[] GetUserIDs(IScore[] scores) {
        if (scores == null || scores.Length == 0) {
            return new string[0];
        }
        var users = new string[scores.Length];
        int i = 0;
        foreach (var s in scores) {
            users[i] = s.userID;
            Debug.Log("Adding user: " + s.userID);
            ++i;
        }
        return users;
    }

    /// <summary>
    /// Requests the current _range of the "Friends" leaderboard; results arrive in the callback,
    /// not on return.
    /// </summary>
    private void DoLoadScores() {
        var leaderBoard = Social.Active.CreateLeaderboard();
        leaderBoard.id = LeaderboardID;
        leaderBoard.range = _range;

        Social.Active.LoadScores(leaderBoard, (result) => {
            _lastError = result ? string.Empty : "Failed to load scores";
            if (result) {
                // A missing or negative local rank gives "Not on the leaderboard."; rank 0 with
                // maxRange 50 gives "Rank: 1 of 50".
                _loadedRanking = (leaderBoard.localUserScore != null && leaderBoard.localUserScore.rank >= 0) ? ("Rank: " + (leaderBoard.localUserScore.rank + 1) + " of " + leaderBoard.maxRange) : "Not on the leaderboard.";
                _scores = leaderBoard.scores;
                if (_scores != null && _scores.Length > 0) {
                    // Clearing users hides the score list and paging buttons until the matching
                    // users arrive, so scores from one page are never drawn with users from
                    // another.
                    _scoreUsers = null;
                    Social.Active.LoadUsers(GetUserIDs(_scores), (users) => {
                        _lastError = users != null ? string.Empty : "Failed to load users for scores";
                        _scoreUsers = users;
                        Debug.Log("Scores: " + _scores.Length + ", Users: " + (users != null ? users.Length : 0));
                    });
                }
            } else {
                // On failure the scores are cleared, which hides the list and the paging buttons.
                _scores = null;
            }
        });
    }
}
