/*
 * Builds the versus friend picker: once the social friends list arrives, each friend is marked
 * challengeable or not against the cached match list, sorted and fed to the page slider, and
 * picking one hands that friend to VersusMultiplayerGUI and goes back. It also runs a small
 * picture download queue filled through AddRequest, with at most MAX_CONCURRENT_REQUESTS downloads
 * in flight and at most one new start per frame after a delay that grows on failures. Finished
 * textures go to SocialTextureCacheManager. The processing icon and inviteText show whether the
 * screen is loading, empty or filled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VersusMultiplayerSelectFriendGUI : MonoBehaviorSingletonGUI3D<VersusMultiplayerSelectFriendGUI>
{
	public GUI3D gui3d;
	public GUI3DPopFrontTransition processingIcon;
	
	/// <summary>
	/// True from a friends request until OnFacebookFriendsLoaded runs; LoadVersusFriends returns
	/// early while it is set, so repeated calls such as the retry button send no second request.
	/// </summary>
	private bool waitingServer;
	public VersusMultiplayerSelectFriendPageSlider pageSlider;
	public VersusMultiplayerSelectFriendPageButton nextButton;
	public VersusMultiplayerSelectFriendPageButton previousButton;
	public GUI3DText inviteText;

	/// <summary>
	/// These are static fields, so the limits and the delay that Update adjusts are shared by every
	/// instance and kept between openings of the screen.
	/// </summary>
	public static int MAX_CONCURRENT_REQUESTS = 2;
	public static int MAX_RETRIES = 3;
	public static float TEXTURE_REQUEST_DELAY = 0.05f;

	private List<SocialUserFriend> friends;

	/// <summary>
	/// Downloads wait here until Update moves them to pendingRequests; ClearRequestQueue empties
	/// only this queue, so downloads already started still finish.
	/// </summary>
	private Queue<TextureRequest> requestQueue = new Queue<TextureRequest>();
	private List<TextureRequest> pendingRequests = new List<TextureRequest>();

	/// <summary>
	/// Seconds since the last download started; Update resets it on each start, so starts are
	/// spaced more than TEXTURE_REQUEST_DELAY apart.
	/// </summary>
	private float timeCounter = 0;

	public class TextureRequest
	{
		public string url;
		public WWW request;
		public int retries;

		public TextureRequest(string url)
		{
			this.url = url;
			this.request = null;
		}
	}

	public void AddRequest(string url)
	{
		if (!string.IsNullOrEmpty(url)) {
			requestQueue.Enqueue(new TextureRequest(url));
		}
	}

	public void ClearRequestQueue()
	{
		requestQueue.Clear();
	}

	protected override void Destroy() {
		if (MonoBehaviorSingletonCreate<SocialFriendsManager>.IsAvailable()) {
			MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded -= OnFacebookFriendsLoaded;
		}
		return;
	}
	
	/// <summary>
	/// Loads only when the screen is actually showing, and starts the icon first so it covers the
	/// wait.
	/// </summary>
	public void OnEnable () {
		if (gui3d.IsShowing) {
			processingIcon.StartIntroTransition();
			LoadVersusFriends();
		}
	}

	// Get friends.
	public void LoadVersusFriends() {
		if (waitingServer) {
			return;
		}
		if (SocialUtils.IsSocialLoggedIn()) {
			waitingServer = true;
			SetProcessingText();
			// Removing before adding keeps a single subscription however often this runs, so the
			// handler fires once per load.
			MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded -= OnFacebookFriendsLoaded;
			MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded += OnFacebookFriendsLoaded;
			MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.RequestFriends();
		} else {
			if (processingIcon) {
				processingIcon.StartOutroTransition();
			}
			SetInviteText();
		}
	}

	private void OnFacebookFriendsLoaded() {
		waitingServer = false;
		// Reads the manager's list without forcing a check or update, which gives three outcomes:
		// friends to show, a finished load with no friends, or a load still in progress that keeps
		// the processing text.
		friends = MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.GetFriends (forceCheck: false, forceUpdate: false);
		if ( friends != null && friends.Count > 0) {
			UpdateMatches();
		} else if (MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.FriendsLoaded == true) { // no results
			SetInviteText();
		} else { // not loaded ye, wait
			SetProcessingText();
		}
	}

	private void UpdateMatches()
	{
		VersusMatchListData matchList = VersusMatchListDataCache.GetMatchesList();

		List<VersusFriendData> friendData = new List<VersusFriendData>();

		foreach (SocialUserFriend friend in friends) {
			string imgUrl = friend.Picture128;
			
			// A friend can be challenged only when there is neither a match sent to them nor one
			// received from them; for example, one pending incoming match disables that entry.
			bool alreadySent = matchList.SentMatches.Exists (x => x.ReceiverId == friend.Id);
			bool received = matchList.ReceivedMatches.Exists (x => x.SenderId == friend.Id);

			friendData.Add (new VersusFriendData(friend.Id, friend.Name, imgUrl, (!alreadySent && !received)));
		}

		friendData.Sort ();

		// The slider is cleared and refilled in full each time, so a reload never leaves stale
		// entries.
		pageSlider.Clear();

		foreach(VersusFriendData fd in friendData) {
			if (pageSlider != null) {
				pageSlider.AddItem(fd);
			}
		}
		pageSlider.Refresh();

		if (processingIcon) {
			processingIcon.StartOutroTransition();
		}

		if (inviteText && friendData.Count > 0) {
			inviteText.gameObject.SetActive(false);
		} else if (friendData.Count == 0) {
			SetInviteText();
		}
	}

	public void Update() {

		// Each frame collects finished or failed downloads, removes them after the loop because
		// the list can't change while it is enumerated, then starts at most one queued download.
		timeCounter += Time.deltaTime;

		List<TextureRequest> temp = new List<TextureRequest>();

		foreach(TextureRequest tr in pendingRequests) {
			// A finished download is cached and dropped, and the delay drops back; a failed one is
			// re-queued up to MAX_RETRIES times and the delay grows by 0.05s per failure, capped
			// at 1.5s.
			if (tr.request != null && string.IsNullOrEmpty(tr.request.error) && tr.request.isDone) {
				SocialTextureCacheManager.CacheTexture(tr.url, tr.request);
				temp.Add(tr);				
				TEXTURE_REQUEST_DELAY = 0.05f;
			} else if (!string.IsNullOrEmpty(tr.request.error)) {
				// Starting from 0.05s, three failures in a row give 0.20s, and 29 failures reach
				// the 1.5s cap.
				TEXTURE_REQUEST_DELAY = Mathf.Min(1.5f, TEXTURE_REQUEST_DELAY  + 0.05f);
				temp.Add(tr);
				Debug.Log ("ERROR LOADING IMAGE, DELAY: " + TEXTURE_REQUEST_DELAY);
				// The post-increment compares the old count, so retries 0, 1 and 2 re-queue; with
				// MAX_RETRIES at 3, a url gets four tries before it is dropped.
				if (tr.retries++ < MAX_RETRIES) {
					requestQueue.Enqueue(tr);
				}
			}
		}

		if (temp.Count > 0) {
			foreach (TextureRequest tr in temp) {
				pendingRequests.Remove(tr);
			}

			// The icon leaves once nothing is in flight, and it comes back below when a download
			// starts with none in flight.
			if (processingIcon && pendingRequests.Count == 0) {
				processingIcon.StartOutroTransition();
			}
		}

		// A new download needs the delay to have passed, something queued and a free slot.
		if (timeCounter > TEXTURE_REQUEST_DELAY && requestQueue.Count > 0 && pendingRequests.Count < MAX_CONCURRENT_REQUESTS) {
			timeCounter = 0;
			TextureRequest t = requestQueue.Dequeue();
			t.request = new WWW(t.url);
			pendingRequests.Add(t);

			if (processingIcon && pendingRequests.Count == 1) {
				processingIcon.StartIntroTransition(true);
			}
		}
	}

	/// <summary>
	/// Called from the slider's OnRefresh; it only dismisses the processing icon.
	/// </summary>
	public void OnSlide() {
		if (processingIcon) {
			processingIcon.StartOutroTransition();
		}
	}

	public void SetProcessingText() {
		inviteText.gameObject.SetActive(true);
		inviteText.Text = "Processing...";
	}

	public void SetInviteText() {
		if (inviteText) {
			inviteText.gameObject.SetActive(true);
			inviteText.Text = "Invite your friends to join Skiing Fred!";
		}
	}

	public void OnFriendSelected(string id) {
		// Looks the id up in the last loaded list; if no friend has that id, Find gives null and
		// null is passed on.
		VersusMultiplayerGUI.SetSelectedFriend (friends.Find(x => x.Id == id));
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("Back", false);
	}
	
}
