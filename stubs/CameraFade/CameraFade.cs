// Stand-in for the game's CameraFade screen fader (plain, see README): times its fades in and out in real
// time (it runs while the game is paused), draws nothing, and calls the callback when a fade out ends.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	private static CameraFade instance;

	public Color alphaColor = Color.black;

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
		StartFade(time, null);
	}

	public void FadeOut(float time, Delegate onDone)
	{
		StartFade(time, onDone);
	}

	private void StartFade(float time, Delegate onDone)
	{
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
			return;
		fading = false;
		Delegate callback = done;
		done = null;
		if (callback != null)
			callback.DynamicInvoke();
	}
}
