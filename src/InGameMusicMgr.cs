using UnityEngine;

/// <summary>
/// The music of a run: the music entries of SoundListInGame that have a length, played one after
/// the other in id order and from the first again after the last. Reset starts over for a new run.
/// </summary>
public class InGameMusicMgr : MonoBehaviorSingleton<InGameMusicMgr>
{
	private SoundChannel current;

	private int segment = -1;

	/// <summary>
	/// Stops the music; the first segment starts on the next frame.
	/// </summary>
	public void Reset()
	{
		if (this.current != null)
		{
			this.current.Stop();
			this.current = null;
		}
		this.segment = -1;
	}

	private void Update()
	{
		if (this.current != null && this.current.Playing)
		{
			return;
		}
		SoundManager manager = MonoBehaviorSingleton<SoundManager>.Instance;
		if (manager != null)
		{
			this.current = manager.PlayNextMusic("SoundListInGame", ref this.segment);
		}
	}
}
