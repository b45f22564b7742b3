/*
 * Registers the menu scene's sounds: five music entries, then five GUI effects. "M - Chiptune Menu
 * - C1" fills indices 1 to 4, with a seventh argument of 48.5 at 1 and 10.75 at 2 to 4.
 */
using UnityEngine;

public class SoundListMenu : SoundList
{
    protected override void InitSoundList()
    {
		AddSoundProp(0, "M - Chiptune Menu - A", 1, false, SndType.SND_MUSIC,35,16.160f, 5.0f,100.0f);
		AddSoundProp(1, "M - Chiptune Menu - C1", 1, false, SndType.SND_MUSIC,35,48.5f, 5.0f,100.0f);
		AddSoundProp(2, "M - Chiptune Menu - C1", 1, false, SndType.SND_MUSIC,35,10.75f, 5.0f,100.0f);
		AddSoundProp(3, "M - Chiptune Menu - C1", 1, false, SndType.SND_MUSIC,35,10.75f, 5.0f,100.0f);
		AddSoundProp(4, "M - Chiptune Menu - C1", 1, false, SndType.SND_MUSIC,35,10.75f, 5.0f,100.0f);
        // Click passes only four arguments, leaving the rest to the shorter AddSoundProp form.
        AddSoundProp(5, "Click", 1, false, SndType.SND_GUI);
		AddSoundProp(6, "Purchase", 1, false, SndType.SND_GUI, 100, 0, 5.0f,100.0f);
		AddSoundProp(7, "Star2_01", 1, false, SndType.SND_GUI, 100, 0, 5.0f,100.0f);
		AddSoundProp(8, "PopUp-in", 1, false, SndType.SND_GUI, 100, 0, 5.0f,100.0f);
		AddSoundProp(9, "PopUp-Out", 1, false, SndType.SND_GUI, 100, 0, 5.0f,100.0f);
    }
}
