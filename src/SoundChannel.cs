using UnityEngine;

/// <summary>
/// One sound being played by SoundManager. Nothing is heard in the stand-in: the channel keeps
/// what plays, its fade and whether it is paused, and SoundManager moves it on each
/// frame. A looping sound plays until stopped or faded out; any other ends after its length.
/// </summary>
public class SoundChannel
{
	private readonly SoundList list;

	private readonly SoundList.SoundProp prop;

	private float fade = 1f;

	private float fadeSpeed;

	private float time;

	private bool playing = true;

	public SoundChannel(SoundList list, SoundList.SoundProp prop)
	{
		this.list = list;
		this.prop = prop;
	}

	public SoundList List
	{
		get { return this.list; }
	}

	public SoundList.SoundProp Prop
	{
		get { return this.prop; }
	}

	public bool Playing
	{
		get { return this.playing; }
	}

	public bool Paused { get; set; }

	/// <summary>
	/// What is heard: the fade times the music volume for music, the effects volume for any other
	/// sound (0: silent).
	/// </summary>
	public float Volume
	{
		get
		{
			SoundManager manager = MonoBehaviorSingleton<SoundManager>.Instance;
			return this.fade * (this.prop.type == SndType.SND_MUSIC ? manager.MusicVolume : manager.FxVolume);
		}
	}

	/// <summary>
	/// Lowers the volume to nothing over the given seconds, then stops.
	/// </summary>
	public void FadeOut(float seconds)
	{
		if (seconds <= 0f)
		{
			this.Stop();
			return;
		}
		this.fadeSpeed = 1f / seconds;
	}

	public void Stop()
	{
		this.playing = false;
	}

	/// <summary>
	/// Moves the channel on by one frame's time.
	/// </summary>
	public void Advance(float deltaTime)
	{
		if (!this.playing || this.Paused)
		{
			return;
		}
		this.time += deltaTime;
		if (this.fadeSpeed > 0f)
		{
			this.fade = Mathf.Max(0f, this.fade - this.fadeSpeed * deltaTime);
			if (this.fade == 0f)
			{
				this.Stop();
			}
		}
		if (!this.prop.loop && this.time >= this.prop.length)
		{
			this.Stop();
		}
	}
}
