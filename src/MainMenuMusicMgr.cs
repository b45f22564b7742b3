using UnityEngine;

/// <summary>
/// The menu music: the music entries of SoundListMenu that have a length, played one after the
/// other in id order and from the first again after the last, until FadeOut ends it.
/// </summary>
public class MainMenuMusicMgr : MonoBehaviorSingleton<MainMenuMusicMgr>
{
	private SoundChannel current;

	private int segment = -1;

	private bool fadedOut;

	/// <summary>
	/// Fades the music out over the given seconds; it does not start again.
	/// </summary>
	public void FadeOut(float seconds)
	{
		this.fadedOut = true;
		if (this.current != null)
		{
			this.current.FadeOut(seconds);
		}
	}

	private void Update()
	{
		if (this.fadedOut || (this.current != null && this.current.Playing))
		{
			return;
		}
		SoundManager manager = MonoBehaviorSingleton<SoundManager>.Instance;
		if (manager != null)
		{
			this.current = manager.PlayNextMusic("SoundListMenu", ref this.segment);
		}
	}
}
