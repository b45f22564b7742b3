/*
 * Drives the leaderboard screen: it fills a page slider with score rows, either generated locally
 * from MyRank or built from backend friend scores, and streams row images through a throttled
 * download queue. Initialize hooks the screen-state change to OnLeaderboardGUILoad, which calls
 * LoadLeaderboard. It also hooks this object's own transition end to SlideToPlayerPage, which
 * jumps to the page that UpdatePlayerPageIndex recorded. LoadFacebookFriendsData requests friend
 * scores with OnScoresResult as the callback, and once either load path sets loadedData it only
 * updates the status text. Update moves URLs queued by AddRequest into at most
 * MAX_CONCURRENT_REQUESTS live downloads and caches each finished texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LeaderboardGUI : MonoBehaviorSingletonGUI3D<LeaderboardGUI>
{
	/// <summary>
	/// Caps both the friend ids sent to the backend and the generated rows LoadLeaderboard builds;
	/// it must not exceed the 17 entries of MyRank's arrays, which that loop indexes with it.
	/// </summary>
	public static int MAX_FRIENDS = 17;
	public LeaderboardResetText resetText;
	public GUI3DPopFrontTransition processingIcon;
	
	public GUI3DButton retryButton;
	public LeaderboardPageSlider pageSlider;
	public LeaderboardPageButton nextButton;
	public LeaderboardPageButton previousButton;
	
	public GUI3DText inviteText;
	
	private Dictionary<string, SocialUserFriend> friends = new Dictionary<string, SocialUserFriend>();
	
	private BackendLeaderboardsBase bl;
	
	private int playerPageIndex = -1;
	
	public static int MAX_CONCURRENT_REQUESTS = 2;
	public static int MAX_RETRIES = 3;
	
	private Queue<TextureRequest> requestQueue = new Queue<TextureRequest>();
	
	/// <summary>
	/// Raised by 0.05 after each failed download, up to 1.5 seconds, and lowered again by a
	/// download that succeeds.
	/// </summary>
	public static float TEXTURE_REQUEST_DELAY = 0.05f; // DELAY BETWEEN REQUESTS
	
	private List<TextureRequest> pendingRequests = new List<TextureRequest>();
	
	private bool loadedData = false;
	
	/// <summary>
	/// One image download: its URL, the WWW that Update creates when it starts it, and how many
	/// times it has failed.
	/// </summary>
	public class TextureRequest
	{
		public string url;
		public WWW request;
		public int retries;
		
		public TextureRequest(string url)
		{
			this.url = url;
			request = null;
		}
	}
	
	public void AddRequest(string url)
	{
		if (!string.IsNullOrEmpty(url))
			requestQueue.Enqueue(new TextureRequest(url));
	}
	
	public void ClearRequestQueue()
	{
		requestQueue.Clear();
	}
	
	private float timeCounter = 0;
	
	private bool loggedIn = false;
	
	public void OnLeaderboardGUILoad(string state)
	{
		if (state == "Leaderboard")
		{
			Debug.Log("Entering leaderboard");
			if (!loggedIn)
				LoadLeaderboard();
		}
	}
	
	public void Update()
	{
		timeCounter += Time.deltaTime;
		
		// Finished requests are collected here and removed after the loop, since removing from
		// pendingRequests inside its own foreach would throw.
		List<TextureRequest> donePendingRequest = new List<TextureRequest>();
		foreach (TextureRequest texReq in pendingRequests)
		{
			if (texReq.request != null && string.IsNullOrEmpty(texReq.request.error) && texReq.request.isDone)
			{
				// get texture if ok and save it
				SocialTextureCacheManager.CacheTexture(texReq.url, texReq.request);
				donePendingRequest.Add(texReq);
				// Any success snaps the delay straight back to 0.05 seconds, however many failures
				// had raised it.
				TEXTURE_REQUEST_DELAY = 0.05f;
			}
			else if (!string.IsNullOrEmpty(texReq.request.error))
			{
				// A failed image is requeued at the back, up to MAX_RETRIES times, with the
				// delay growing each time.
				TEXTURE_REQUEST_DELAY = Mathf.Min(1.5f, TEXTURE_REQUEST_DELAY + 0.05f);
				donePendingRequest.Add(texReq);
				Debug.Log("ERROR LOADING IMAGE, DELAY: " + TEXTURE_REQUEST_DELAY);
				// The post-increment compares the old count, so with MAX_RETRIES at 3 a URL is
				// requeued after its first three failures and dropped after the fourth, four
				// attempts in all.
				if (texReq.retries++ < MAX_RETRIES)
				{
					requestQueue.Enqueue(texReq);
				}
			}
		}
		
		if (donePendingRequest.Count > 0)
		{
			foreach (TextureRequest doneTexReq in donePendingRequest)
			{
				pendingRequests.Remove(doneTexReq);
			}
			
			// The busy icon leaves only when the last in-flight download has finished or failed.
			if (processingIcon && pendingRequests.Count == 0)
			{
				processingIcon.StartOutroTransition();
			}
		}
		
		// Starts at most one download per frame, and only once the delay has passed and a slot is
		// free; resetting timeCounter makes the next start wait a full delay again.
		if (timeCounter > TEXTURE_REQUEST_DELAY && requestQueue.Count > 0 && pendingRequests.Count < MAX_CONCURRENT_REQUESTS)
		{
			timeCounter = 0f;
			TextureRequest newTex = requestQueue.Dequeue();
			newTex.request = new WWW(newTex.url);
			pendingRequests.Add(newTex);
			
			// The count is 1 only when this start moved the list from empty, so the icon's intro
			// plays once per busy spell.
			if (processingIcon && pendingRequests.Count == 1)
			{
				processingIcon.StartIntroTransition(true);
			}
		}
	}
	
	public void OnSlide()
	{
		if (processingIcon)
			processingIcon.StartOutroTransition();
	}
	
	private void OnTimeLeftToReset(bool res, TimeSpan ts)
	{
		if (res && resetText != null)
		{
			resetText.UpdateText(ts);
		}
	}
	
	public void LoadLeaderboard()
	{
		// Init fake leaderboard info (use real score,regenerate rank)
		MyRank.myScore = GameDataBase<GameData>.Instance.GetHighscore();
		MyRank.updateFriendsMsg();
		// Reset because the friend loop reads names through pos++, which keeps pos in step with i
		// from 0 to 16.
		MyRank.pos = 0;
					
		retryButton.SetVisible(false);
		List<LeaderboardScoreData> tempLeaderboardList = new List<LeaderboardScoreData>();
		// Init friends
		for (int i = 0; i < LeaderboardGUI.MAX_FRIENDS; i++) {
			string imageUrl = string.Empty;
			for (int j = 0; j < 10; j++) {
				imageUrl += ((int)(UnityEngine.Random.value * 100)).ToString ();
			}
			imageUrl = "http://robohash.org/" + imageUrl;
			int friendScore = (int)MyRank.friendScoreArr [i];
			string friendName = MyRank.friendNameArr [MyRank.pos++];
			tempLeaderboardList.Add (new LeaderboardScoreData (0, friendScore, friendName, imageUrl, MyRank.friendGradeArr [i]));
		}
		
		// Init my score
		LeaderboardScoreData tempMyData = new LeaderboardScoreData(9132, 
			GameDataBase<GameData>.Instance.GetAllModelsHighScore(), "我的排名", 
			"http://robohash.org/JUGADOR",
			GameDataBase<GameData>.Instance.PlayerLevel);
		tempLeaderboardList.Add(tempMyData);
		tempLeaderboardList.Sort ();
		// After Sort the 17 friend rows still carry rank 0, and the player's row carries the
		// non-zero 9132, which marks where the player landed. Rows before it take
		// friendRankArr[i], the player takes myRank, and rows after it take friendRankArr[i-1].
		// Example: with the player at index 5, rows 0-4 use slots 0-4 and rows 6-17 use slots
		// 5-16.
		int removeCount = 0;
		for(int i = 0;i < 18;i++) {
			if(i <=17 && tempLeaderboardList[i].rank == 0) {
				if(removeCount == 0) {
					tempLeaderboardList[i].rank = MyRank.friendRankArr[i];
				}else {
					tempLeaderboardList[i].rank = MyRank.friendRankArr[i-1];
				}
			}else if(tempLeaderboardList[i].rank != 0) {
				tempLeaderboardList[i].rank = MyRank.myRank;
				removeCount = 1;
			}
		}
				
		for (int i = 0; i < 100; i++)
		{
		pageSlider.Clear();
		foreach (LeaderboardScoreData scoreData in tempLeaderboardList)
		{
		 if (pageSlider != null)
		   pageSlider.AddItem(scoreData);
		}
		}
		
		if (processingIcon)
			processingIcon.StartOutroTransition();

		if (inviteText && tempLeaderboardList.Count == 0)
		{
			inviteText.gameObject.SetActive(true);
		}
		
		pageSlider.Refresh();
		
		// Recorded so that SlideToPlayerPage, fired when this object's transition ends, can open
		// on the player's page.
		UpdatePlayerPageIndex(tempMyData);
		
		nextButton.Refresh(true);
		previousButton.Refresh(true);
		
		if (inviteText)
			inviteText.gameObject.SetActive(false);
		
		loadedData = true;
	}

	public void OnDebugScoreResult(bool finishOk, string error)
	{
		
	}
	
	protected override void Initialize ()
	{
		SolnoLioLeaderboardsAndAchievementsBackEnd.Init();
		if (processingIcon)
			processingIcon.StartIntroTransition();
		
		// The transition on this same object triggers the slide to the player's page when it
		// finishes; without that component there is no slide on transition end.
		GUI3DPopFrontTransition evt = gameObject.GetComponent<GUI3DPopFrontTransition>();
		
		
		if (evt)
        	evt.TransitionEndEvent += SlideToPlayerPage;
		
		GUI3DManager.Instance.TransitionManager.OnChangeState += OnLeaderboardGUILoad;	
	}
	
	public void UpdatePlayerPageIndex(LeaderboardScoreData data)
	{
		playerPageIndex = pageSlider.GetItemPageNumber(data);
	}
	
	public void SlideToPlayerPage(GUI3DOnTransitionEndEvent evt)
	{
		if (playerPageIndex != -1)
		{
			pageSlider.Refresh(true);
			pageSlider.CurrentPage = playerPageIndex;
		}
	}
	
	protected override void Destroy ()
	{
	}

	/// <summary>
	/// Only a call made before any load asks the backend; later calls just pick the invite or
	/// processing message when no friends are held.
	/// </summary>
	public void LoadFacebookFriendsData()
	{
			if (!loadedData)
			{
				List<SocialUserFriend> friendsBeingUsed = SocialFriendsManager.Instance.GetFriends(false, false);

				friends.Clear();
						
				foreach (SocialUserFriend s in friendsBeingUsed)
				{
					friends[s.Id] = s;
				}

				bl = SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendLeaderboards();

				if (friends != null && friends.Count > 0)
				{
					List<string> friendsIdsArray = new List<string>();
					int cont = 0;
					foreach (SocialUserFriend sf in friends.Values)
					{
						// Counts every friend but keeps only the first MAX_FRIENDS ids in
						// dictionary order, so extra friends get no score request.
						if (cont++ < MAX_FRIENDS)
						{
							friendsIdsArray.Add(sf.Id);
						}
					}
					
					bl.GetScoresFriends("score", LeaderboardTime.ALL_TIME, friendsIdsArray.ToArray(), OnScoresResult);
				}
				else
				{
					if (SocialFriendsManager.Instance.FriendsLoaded)
						SetInviteText();
					else
						SetProcessingText();
				}
			}
			else
			{
				if (friends == null || friends.Count == 0)
				{
					if (SocialFriendsManager.Instance.FriendsLoaded)
						SetInviteText();
					else
						SetProcessingText();
				}
			}
	}
	
	public void OnScoresResult(bool finishOk, string error)
	{
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		
		Debug.Log("Scores result: " + finishOk + " - " + error);

		if (finishOk)
		{
			List<GameLeaderboard> scores = bl.GetScoreData ();
			
			List<LeaderboardScoreData> lbData = new List<LeaderboardScoreData>();
			
			
			// Stays 999, giving rank 1000 below, when no backend row matches the player; the score
			// then stays 0, so the zero-score filter drops that row.
			int myPlayerRankNum = 999;
			
			int myPlayerScore = 0;
			
			foreach (GameLeaderboard g in scores)
			{
				if (friends.ContainsKey (g.playerId))
				{
					SocialUserFriend fUser = friends[g.playerId];
					string url = fUser.Picture128;
					lbData.Add(new LeaderboardScoreData(g.rank + 1, g.score, fUser.Name, url, g.playerLevel));
				}
				else if (g.playerId == GamePlayer.PlayerId)
				{
					myPlayerRankNum = g.rank;
					myPlayerScore = g.score;
				}
			}
			
			string myPicture = string.Empty;
				// The avatar URL comes from casting Social.localUser to GPSUser, which throws if
				// the local user is any other type; a size query is appended.
				myPicture = ((GPSUser)Social.localUser).avatarUrl;
				myPicture += "?sz=128";

			LeaderboardScoreData myData = new LeaderboardScoreData(myPlayerRankNum + 1, 
													 myPlayerScore, GamePlayer.PlayerName, 
													 myPicture,PlayerAccount.GameData.Level);
			lbData.Add(myData);
			
			List<LeaderboardScoreData> lbDataToRemove = new List<LeaderboardScoreData>();
			foreach (LeaderboardScoreData lb in lbData)
			{
				if (lb.score == 0)
					lbDataToRemove.Add(lb);
			}
			
			foreach (LeaderboardScoreData lbRemove in lbDataToRemove)
			{
				lbData.Remove (lbRemove);
			}
			
			lbData.Sort ();

			pageSlider.Clear();

			// Backend ranks are replaced: after sorting, rows are numbered 1, 2, 3 and so on in
			// list order, so three remaining rows become ranks 1 to 3.
			int rank = 1;
	       
			foreach (LeaderboardScoreData scoreData in lbData)
			{
			scoreData.rank = rank++;
			if (pageSlider != null)
			  pageSlider.AddItem(scoreData);
			}

			// Refresh Slider(Build it) and Slide to selected player page.
			pageSlider.Refresh();
			SlideToPlayerPage(null);
			
			if (processingIcon)
				processingIcon.StartOutroTransition();
			
			loadedData = true;

			if (inviteText && lbData.Count > 0)
			{
				inviteText.gameObject.SetActive(false);
			}
			else if (lbData.Count == 0)
			{
				SetInviteText();
			}

			retryButton.SetVisible(false);
		}
		else
		{
			SetTimeOutText();
		}
	}

	public void SetTimeOutText()
	{
		inviteText.gameObject.SetActive(true);
		inviteText.Text = "Could not retrieve leaderboards...";
		retryButton.SetVisible(true);
	}

	public void SetProcessingText()
	{
		inviteText.gameObject.SetActive(true);
		inviteText.Text = "Processing...";
		retryButton.SetVisible(false);
	}

	public void SetInviteText()
	{
		if (inviteText)
		{
			inviteText.gameObject.SetActive(true);
			inviteText.Text = "Invite your friends to join Skiing Fred!";
			retryButton.SetVisible(false);
		}
	}
}
