/// <summary>
/// Credits sound ids: intro music 0, music loop 1, click 2.
/// </summary>
public enum SndIdCredits
{
	SND_CREDITS_MUSIC_INTRO = 0,
	SND_CREDITS_MUSIC_LOOP,
	SND_CREDITS_CLICK
};
