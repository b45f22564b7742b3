/*
 * Registers the credits scene's three sounds: an intro and a loop music track that differ only in
 * name and fourth argument, then a click.
 */
using UnityEngine;

public class SoundListCredits : SoundList
{
	protected override void InitSoundList()
	{
		AddSoundProp(0, "SuperFallingFred Intro Credits", 1, false, SndType.SND_MUSIC, 35, 0, 5.0f,100.0f);
		AddSoundProp(1, "SuperFallingFred Loop Credits", 1, true, SndType.SND_MUSIC, 35, 0, 5.0f,100.0f);
		AddSoundProp(2, "Click", 1, false, SndType.SND_FX, 100, 0, 5.0f,100.0f);
	}
}
