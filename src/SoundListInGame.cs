/*
 * Fills the in-game sound table through InitSoundList with 149 calls to AddSoundProp or
 * AddSoundPropLazy, at indices 0 to 148 in ascending order. The calls run roughly as music, GUI
 * and player-action effects, pickups, weather and vehicles, enemies and traps, voice lines for
 * five characters, then closing GUI and race cues. The next free index is 149. The same clip name
 * can appear at several indices with different arguments, so each entry belongs to an index rather
 * than to a name.
 */
using UnityEngine;

public class SoundListInGame : SoundList
{
    protected override void InitSoundList()
    {
		// Indices 0 to 9 rotate among three clips, and the seventh argument follows the index
		// rather than the clip. "M - Chiptune 4 - A" carries 29.5 at both 0 and 4, and "M -
		// Chiptune 4 - C1" carries 10.75 at 2, 6 and 7. "M - Chiptune 3 - B1" carries 21.5 at 1
		// and 5 but 29.5 at 3, 8 and 9, so editing one of its numbers changes only that index.
		AddSoundProp(0, "M - Chiptune 4 - A", 1, false, SndType.SND_MUSIC, 35, 29.5f, 5.0f,100.0f);
		AddSoundProp(1, "M - Chiptune 3 - B1", 1, false, SndType.SND_MUSIC, 35, 21.5f, 5.0f,100.0f);
		AddSoundProp(2, "M - Chiptune 4 - C1", 1, false, SndType.SND_MUSIC, 35, 10.75f, 5.0f,100.0f);
		AddSoundProp(3, "M - Chiptune 3 - B1", 1, false, SndType.SND_MUSIC, 35, 29.5f, 5.0f,100.0f);
		AddSoundProp(4, "M - Chiptune 4 - A", 1, false, SndType.SND_MUSIC, 35, 29.5f, 5.0f,100.0f);
		AddSoundProp(5, "M - Chiptune 3 - B1", 1, false, SndType.SND_MUSIC, 35, 21.5f, 5.0f,100.0f);
		AddSoundProp(6, "M - Chiptune 4 - C1", 1, false, SndType.SND_MUSIC, 35, 10.75f, 5.0f,100.0f);
		AddSoundProp(7, "M - Chiptune 4 - C1", 1, false, SndType.SND_MUSIC, 35, 10.75f, 5.0f,100.0f);
		AddSoundProp(8, "M - Chiptune 3 - B1", 1, false, SndType.SND_MUSIC, 35, 29.5f, 5.0f,100.0f);
		AddSoundProp(9, "M - Chiptune 3 - B1", 1, false, SndType.SND_MUSIC, 35, 29.5f, 5.0f,100.0f);
		// The pause track is the only music entry in this table whose fourth argument is true. It
		// and the endgame track pass 0f as the seventh argument, unlike indices 0 to 9.
		AddSoundProp(10, "M - Chiptune Pause", 1, true, SndType.SND_MUSIC, 35, 0f, 5.0f,100.0f);
		AddSoundProp(11, "M - Chiptune Endgame", 1, false, SndType.SND_MUSIC, 35, 0f, 5.0f,100.0f);
        // Click passes only four arguments, so its remaining values come from the shorter
        // AddSoundProp form, while the next two GUI entries write them out.
        AddSoundProp(12, "Click", 1, false, SndType.SND_GUI);
		AddSoundProp(13, "Purchase", 1, false, SndType.SND_GUI, 100, 0f, 5.0f,100.0f);
		AddSoundProp(14, "Star2_01", 1, false, SndType.SND_GUI, 100, 0f, 5.0f,100.0f);
        // Most calls from here to index 79 pass five arguments. The fifth is 50 for most action
        // clips, 25 for Action_Accelerate, and 100 from Action_LandEasy through JetpackNoFuel. The
        // fourth argument does not follow the name: besides the clips named as loops, it is also
        // true for Action_RailJump and for ChangeCoin.
        AddSoundProp(15, "Action_SlidingLoop", 1, true, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(16, "Action_Jump", 1, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(17, "Action_DoubleJump", 1, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(18, "Action_Brake", 1, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(19, "Action_Accelerate", 1, false, SndType.SND_FX_OFTEN, 25);
        AddSoundProp(20, "Action_SlidingSprintLoop", 1, true, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(21, "Action_Obstacle bounce", 1, false, SndType.SND_FX_OFTEN, 50);
        // Impact_Blunt is the only entry whose last two arguments are 50f and 150f.
        AddSoundProp(22, "Action_TripStart", 1, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(23, "Action_LandHardest", 1, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(24, "Action_SideImpact", 1, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(25, "Action_Smack1", 1, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(26, "Action_Smack2", 1, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(27, "Action_LandEasy", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(28, "Action_LandHard", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(29, "Action_Dive", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(30, "Action_RailJump", 1, true, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(31, "Bonuses_Skully", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(32, "Bonuses_Treasure", 1, false, SndType.SND_FX, 100);
        AddSoundProp(33, "Bonuses_Buck", 1, false, SndType.SND_FX, 100);
        AddSoundProp(34, "Bonuses_Life", 1, false, SndType.SND_FX, 100);
        AddSoundProp(35, "Bonuses_MysteryBox", 1, false, SndType.SND_FX, 100);
        AddSoundProp(36, "Bonuses_Shield", 1, false, SndType.SND_FX, 100);
        AddSoundProp(37, "Bonuses_AdrenalineUP", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(38, "Bonuses_AdrenalineDOWN", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(39, "Event_NearMiss", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(40, "Event_AdrenalineBonus", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(41, "Dismember", 1, false, SndType.SND_FX, 100);
        AddSoundProp(42, "Impact_Blunt", 1, false, SndType.SND_FX, 100, 0, 50f, 150f);
        AddSoundProp(43, "Impale", 1, false, SndType.SND_FX, 100);
        AddSoundProp(44, "Explode", 1, false, SndType.SND_FX, 100);
        AddSoundProp(45, "", 1, false, SndType.SND_FX, 100);
        AddSoundProp(46, "", 1, false, SndType.SND_FX, 100);
        AddSoundProp(47, "FallIntoAbyss", 1, false, SndType.SND_FX, 100);
        AddSoundProp(48, "JetpackPickup", 1, false, SndType.SND_FX, 100);
        AddSoundProp(49, "JetpackLoop", 1, true, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(50, "ChangeCoin", 1, true, SndType.SND_GUI, 100);
        AddSoundProp(51, "JetpackNoFuel", 1, false, SndType.SND_FX, 100);
		
		// In the snowmobile, snowball and bird run, the fifth argument varies among 75, 50, 100
		// and 30. BirdAirtime is a true-flagged entry typed SND_FX, while the other two
		// true-flagged entries in this run use SND_FX_OFTEN.
		AddSoundProp(52, "SnowmobileStart", 1, false, SndType.SND_FX, 75);
        AddSoundProp(53, "SnowmobileLoop", 1, true, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(54, "SnowmobileImpact", 1, false, SndType.SND_FX, 100);
        AddSoundProp(55, "SnowballPickup", 1, false, SndType.SND_FX, 50);
        AddSoundProp(56, "SnowballRoll", 1, true, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(57, "BirdPickup", 1, false, SndType.SND_FX, 50);
        AddSoundProp(58, "BirdAirtime", 1, true, SndType.SND_FX, 30);
        AddSoundProp(59, "BirdFlap", 1, false, SndType.SND_FX_OFTEN, 75);
		// The two squawks go through AddSoundPropLazy with five arguments and a third argument of
		// 0, where their neighbours pass 1 and a fifth value.
		AddSoundPropLazy(60, "BirdSquawk_Eagle", 0, false, SndType.SND_FX);
		AddSoundPropLazy(61, "BirdSquawk_Dino", 0, false, SndType.SND_FX);
        AddSoundProp(62, "WeatherWarning", 1, false, SndType.SND_FX, 100);
        // All five meteor entries, 63 to 67, pass 0 as the third argument and 50 as the fifth,
        // while the entries around them pass 1.
        AddSoundProp(63, "MeteorSpawn", 0, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(64, "MeteorExplosion1", 0, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(65, "MeteorExplosion2", 0, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(66, "MeteorExplosion3", 0, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(67, "MeteorImpact", 0, false, SndType.SND_FX_OFTEN, 50);
        AddSoundProp(68, "LightningStart", 1, false, SndType.SND_FX, 100);
        AddSoundProp(69, "LightningLoop", 1, true, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(70, "LightningBackground", 1, false, SndType.SND_FX, 100);
        AddSoundProp(71, "BlizzardLoop", 1, true, SndType.SND_FX_OFTEN, 75);
        AddSoundProp(72, "LuckyBreak", 1, false, SndType.SND_FX_OFTEN, 100);
        AddSoundProp(73, "MissionComplete", 1, false, SndType.SND_FX, 100);
        AddSoundProp(74, "ResurrectUse", 1, false, SndType.SND_FX, 100);
        AddSoundProp(75, "ShieldUse", 1, false, SndType.SND_FX, 100);

        AddSoundProp(76, "SafetySpringUse", 1, false, SndType.SND_FX, 100);
		AddSoundProp(77, "Respawn", 1, false, SndType.SND_FX, 100);
		AddSoundProp(78, "Portal_Start", 1, false, SndType.SND_FX, 100);
		AddSoundProp(79, "Portal_End", 1, false, SndType.SND_FX, 100);
		
		// The Eskimo block uses all three values the third argument takes in this table: -1 for
		// the idles, 1 for the spear toss and 0 for the deaths. Every Eskimo and penguin entry
		// ends with 100.0f and 200.0f.
		AddSoundProp(80, "Eskimo_Idle1",   -1, false, SndType.SND_FX_OFTEN, 100, 0, 100.0f, 200.0f );
		AddSoundProp(81, "Eskimo_Idle2",   -1, false, SndType.SND_FX_OFTEN, 100, 0, 100.0f, 200.0f );
		AddSoundProp(82, "Eskimo_Idle3",   -1, false, SndType.SND_FX_OFTEN, 100, 0, 100.0f, 200.0f );
		AddSoundProp(83, "Eskimo_SpearToss", 1, false, SndType.SND_FX_OFTEN, 100, 0, 100.0f, 200.0f );
		AddSoundProp(84, "Eskimo_Die1",      0, false, SndType.SND_FX,       100, 0, 100.0f, 200.0f );
		AddSoundProp(85, "Eskimo_Die2",      0, false, SndType.SND_FX,       100, 0, 100.0f, 200.0f );
		
		// All four penguin entries pass -1, including Penguin_Die, whereas the Eskimo deaths pass
		// 0.
		AddSoundProp(86, "Penguin_Idle1",   -1, false, SndType.SND_FX_OFTEN, 100, 0, 100.0f, 200.0f);
		AddSoundProp(87, "Penguin_Idle2",   -1, false, SndType.SND_FX_OFTEN, 100, 0, 100.0f, 200.0f);
		AddSoundProp(88, "Penguin_Follow",  -1, false, SndType.SND_FX_OFTEN, 100, 0, 100.0f, 200.0f);
		AddSoundProp(89, "Penguin_Die",     -1, false, SndType.SND_FX,       100, 0, 100.0f, 200.0f);
		
		AddSoundProp(90, "ReaperClose",  1, true,  SndType.SND_FX_OFTEN, 100, 0, 5.0f,100.0f);
		AddSoundProp(91, "ReaperSwing",  1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
      
		// FleshChunk and BloodSpurr pass 0 as the third argument, unlike the reaper and bomb
		// entries around them, which pass 1.
		AddSoundProp(92, "FleshChunk",   0, false, SndType.SND_FX_OFTEN, 100, 0, 5.0f,100.0f);
		AddSoundProp(93, "BloodSpurr",   0, false, SndType.SND_FX_OFTEN, 100, 0, 5.0f,100.0f);

		AddSoundProp(94, "BombTic",      1, false, SndType.SND_FX_OFTEN, 100, 0, 5.0f,100.0f);
		AddSoundProp(95, "Bomb_TooLate", 1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);		
		
		AddSoundProp(96, "Warp_Start",   1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(97, "Warp_End",     1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		// Warp_Loop is the only entry whose last two arguments are equal. Every other entry passes
		// a smaller eighth value than its ninth, such as 5.0f and 100.0f.
		AddSoundProp(98, "Warp_Loop",    1, true,  SndType.SND_FX_OFTEN, 100, 0, 2000f,2000f);
		
		
		// In the tree and trap block, the two Destroyed clips pass 0 as the third argument and the
		// others pass -1. SawLoop through WreckballLoop have the fourth argument true. Within this
		// block, AcidLoop and LavaLoop alone pass 75 with a 50.0f to 300.0f pair.
		AddSoundProp( 99, "TreeDestroyed",           0, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(100, "TrapDestroyed",           0, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(101, "SpikerActivated",        -1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(102, "BearTrapActivated",      -1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(103, "ImpalerMatActivated",    -1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(104, "SliceTosserShoot",       -1, false, SndType.SND_FX,       100, 0, 100.0f, 300.0f);
		AddSoundProp(105, "Guillotine_HitGround",   -1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(106, "TrapRearm",              -1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(107, "ImpalerMatRearm",        -1, false, SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(108, "SawLoop",                -1, true , SndType.SND_FX_OFTEN, 100, 0, 5.0f,100.0f);
		AddSoundProp(109, "AcidLoop",               -1, true , SndType.SND_FX,        75, 0, 50.0f, 300.0f);
		AddSoundProp(110, "LavaLoop",               -1, true , SndType.SND_FX,        75, 0, 50.0f, 300.0f);
		AddSoundProp(111, "LaserSkullLoop",         -1, true , SndType.SND_FX,        50, 0, 100.0f, 200.0f);
		AddSoundProp(112, "GrinderLoop",            -1, true , SndType.SND_FX,       100, 0, 5.0f,100.0f);
		AddSoundProp(113, "WreckballLoop",          -1, true , SndType.SND_FX,       100, 0, 5.0f,100.0f);
		
		AddSoundProp(114, "PopUp-in",               1, false, SndType.SND_GUI,        100, 0, 5.0f,100.0f);
		AddSoundProp(115, "PopUp-Out",              1, false, SndType.SND_GUI,        100, 0, 5.0f,100.0f);
        AddSoundProp(116, "NewHighscore",           1, false, SndType.SND_FX,         100, 0, 5.0f,100.0f);
        AddSoundProp(117, "BonusPoints",            1, false, SndType.SND_FX_OFTEN,   100, 0, 5.0f,100.0f);
		
		// Indices 118 to 143 hold voice clips for five characters, all added through
		// AddSoundPropLazy as SND_AVATAR. The Ouch clips pass 100 as the fifth argument, while the
		// Yahoo, Excited and IntroYell clips pass 30. Each group ends with its IntroYell and holds
		// five clips, except Frida's, which holds six.
		AddSoundPropLazy(118, "Alien_Ouch1",        1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(119, "Alien_Ouch2",        1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(120, "Alien_Ouch3",        1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(121, "Alien_Yahoo1",       1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		AddSoundPropLazy(122, "Alien_IntroYell",    1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		
		AddSoundPropLazy(123, "Fred_Ouch1",         1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(124, "Fred_Ouch2",         1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(125, "Fred_Excited1",      1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		AddSoundPropLazy(126, "Fred_Excited2",      1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		AddSoundPropLazy(127, "Fred_IntroYell",     1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		
		AddSoundPropLazy(128, "Frida_Ouch1",        1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(129, "Frida_Ouch2",        1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(130, "Frida_Ouch3",        1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		// Frida_Yahoo2 takes index 131 and Frida_Yahoo1 takes 132, so index order does not follow
		// the name suffix.
		AddSoundPropLazy(131, "Frida_Yahoo2",       1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		AddSoundPropLazy(132, "Frida_Yahoo1",       1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		AddSoundPropLazy(133, "Frida_IntroYell",    1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		
		AddSoundPropLazy(134, "Yeti_Ouch1",         1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(135, "Yeti_Ouch2",         1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(136, "Yeti_Ouch3",         1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(137, "Yeti_Excited1",      1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		AddSoundPropLazy(138, "Yeti_IntroYell",     1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		
		AddSoundPropLazy(139, "Dude_Ouch1",         1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(140, "Dude_Ouch2",         1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(141, "Dude_Ouch3",         1, false, SndType.SND_AVATAR,     100, 0, 5.0f,100.0f);
		AddSoundPropLazy(142, "Dude_Excited1",      1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		AddSoundPropLazy(143, "Dude_IntroYell",     1, false, SndType.SND_AVATAR,      30, 0, 5.0f,100.0f);
		
		AddSoundProp(144, "SlideLeft",              1, false, SndType.SND_GUI,        100, 0, 5.0f,100.0f);
		
		AddSoundProp(145, "Mission-StarAssigned",  1, false, SndType.SND_GUI,          100, 0, 5.0f,100.0f);
		AddSoundProp(146, "LevelUp",               1, false, SndType.SND_GUI,          100, 0, 5.0f,100.0f);
		// The race cues are typed SND_FX, although the entries just before them use SND_GUI.
		AddSoundProp(147, "RaceCountdown",         1, false, SndType.SND_FX,           100, 0, 5.0f,100.0f);
		AddSoundProp(148, "RaceStart",             1, false, SndType.SND_FX,           100, 0, 5.0f,100.0f);
		}
}
