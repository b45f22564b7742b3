/*
 * Downloads picture URLs through WWW with at most MAX_CONCURRENT_REQUESTS in flight and caches
 * finished ones in SocialTextureCacheManager. Each Update first collects finished or failed
 * requests, then starts at most one queued request once requestDelay has passed. Failures are
 * requeued a limited number of times and lengthen the delay. Events fire when the first request
 * starts and when the pending list empties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialTextureLoader : MonoBehaviour
{
	public static int MAX_CONCURRENT_REQUESTS = 2;
	public static int MAX_RETRIES = 3;
	
	private float timeCounter;
	private float requestDelay = 0.05f;
	
	private Queue<TextureRequest> requestQueue = new Queue<TextureRequest>();
	private List<TextureRequest> pendingRequests = new List<TextureRequest>();
	
	public delegate void OnRequestsFinished();
	public event OnRequestsFinished OnRequestsFinishedEvent;
	
	public delegate void OnRequestsStarted();
	public event OnRequestsStarted OnRequestsStartedEvent;
	
	public void AddRequest(string url)
	{
		
		// Empty or already cached URLs are skipped; the same URL can still be queued twice before
		// it is cached.
		if (string.IsNullOrEmpty(url) || SocialTextureCacheManager.ContainsTexture(url))
		{
			return;
		}
		
		if (!string.IsNullOrEmpty(url))
		{
			requestQueue.Enqueue(new TextureRequest(url));
		}
	}
	
	public void ClearRequestQueue()
	{
		requestQueue.Clear();
	}
	
	public void Update()
	{
		UpdatePendingRequests();
		StartNewRequests();
	}
	
	private void UpdatePendingRequests()
	{
		if (pendingRequests.Count == 0)
		{
			return;
		}
		
		List<TextureRequest> finished = new List<TextureRequest>();
		foreach (TextureRequest req in pendingRequests)
		{
			if (req.request != null && string.IsNullOrEmpty(req.request.error) && req.request.isDone)
			{
				SocialTextureCacheManager.CacheTexture(req.url, req.request);
				finished.Add(req);
				// A success resets the gap between starts to 0.05 seconds.
				requestDelay = 0.05f;
			}
			else if (!string.IsNullOrEmpty(req.request.error))
			{
				// try again, lag spike caused file load fail, rare but happens; a url that still
				// fails after MAX_RETRIES retries is dropped.
				requestDelay = Mathf.Min(60, requestDelay + 0.1f);
				finished.Add(req);
				// Each failure adds 0.1 seconds to the delay, capped at 60. The post-increment
				// requeues at retries 0, 1 and 2, so the fourth failure is dropped.
				if (req.retries++ < MAX_RETRIES)
				{
					requestQueue.Enqueue(req);
				}
			}
		}
		
		if (finished.Count > 0)
		{
			foreach(TextureRequest req in finished)
			{
				// Removal happens after the loop because the list can't change while it is being
				// enumerated.
				pendingRequests.Remove(req);
			}
			
			if (OnRequestsFinishedEvent != null && pendingRequests.Count == 0)
			{
				OnRequestsFinishedEvent();
			}
		}
	}

	private void StartNewRequests()
	{
		timeCounter += Time.deltaTime;
		
		// Starts at most one request per frame, and resetting timeCounter makes the next start
		// wait another requestDelay.
		if (timeCounter > requestDelay && requestQueue.Count > 0 && pendingRequests.Count < MAX_CONCURRENT_REQUESTS)
		{
			timeCounter = 0; // avoid spam.
			TextureRequest req = requestQueue.Dequeue();
			req.request = new WWW(req.url);
			pendingRequests.Add(req);
			
			// Started fires only when the pending list goes from empty to one.
			if (OnRequestsStartedEvent != null && pendingRequests.Count == 1)
			{
				OnRequestsStartedEvent();
			}
		}
	}
	
	/// <summary>
	/// Download state for one URL: request stays null until StartNewRequests creates it, and
	/// retries counts failures.
	/// </summary>
	public class TextureRequest
	{
		public String url;
		public WWW request;
		public int retries;
		
		public TextureRequest(String url)
		{
			this.url = url;
			this.request = null;
		}
	}
}
