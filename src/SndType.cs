/// <summary>
/// What a sound is for. SND_MUSIC follows the music volume, the others the effects volume;
/// SoundManager.PauseAllFx pauses SND_FX, SND_FX_OFTEN and SND_AVATAR.
/// </summary>
public enum SndType
{
	SND_MUSIC = 0,
	SND_FX,
	SND_FX_OFTEN,
	SND_GUI,
	SND_AVATAR
};
