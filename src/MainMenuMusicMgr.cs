using System.Collections.Generic;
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
		SoundList list = (manager != null) ? manager.GetActiveList("SoundListMenu") : null;
		if (list == null)
		{
			return;
		}
		List<SoundList.SoundProp> music = list.GetProps(SndType.SND_MUSIC).FindAll(p => p.length > 0f);
		if (music.Count == 0)
		{
			return;
		}
		this.segment = (this.segment + 1) % music.Count;
		this.current = manager.Play(list, music[this.segment]);
	}
}
