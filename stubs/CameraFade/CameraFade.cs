// Stand-in for the game's CameraFade screen fader (plain, see README): fades a full-screen colour in and out
// over real time (it runs while the game is paused), draws nothing, and calls the callback when a fade out ends.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	private static CameraFade instance;

	public Color alphaColor = Color.black;

	// 0 = the screen is clear, 1 = it is covered by alphaColor.
	private float alpha;
	private float fromAlpha;
	private float toAlpha;
	private float startTime;
	private float duration;
	private bool fading;
	// The game passes a FadeDone (its own delegate) or a method group.
	private Delegate done;

	public static CameraFade Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("CameraFade");
				DontDestroyOnLoad(go);
				go.AddComponent<CameraFade>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void FadeIn(float time)
	{
		StartFade(0f, time, null);
	}

	public void FadeOut(float time, Delegate onDone)
	{
		StartFade(1f, time, onDone);
	}

	private void StartFade(float target, float time, Delegate onDone)
	{
		fromAlpha = alpha;
		toAlpha = target;
		startTime = Time.realtimeSinceStartup;
		duration = time;
		done = onDone;
		fading = true;
	}

	void Update()
	{
		if (!fading)
			return;
		float t = duration > 0f ? (Time.realtimeSinceStartup - startTime) / duration : 1f;
		if (t < 1f)
		{
			alpha = Mathf.Lerp(fromAlpha, toAlpha, t);
			return;
		}
		alpha = toAlpha;
		fading = false;
		Delegate callback = done;
		done = null;
		if (callback != null)
			callback.DynamicInvoke();
	}
}
