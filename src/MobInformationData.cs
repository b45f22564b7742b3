/*
 * Enums for mob challenge settings: track type and level, vehicle, weather, bomb mission and two
 * language tables. Vehicle and weather put NORMAL at 0 and NONE at 1, so their default is NORMAL.
 */
using UnityEngine;

public enum FredMobTrackType
{
	FLATLAND = 0,
	CAVES
}

public enum FredMobBool
{
	FALSE = 0,
	TRUE
}

public enum FredMobTrackLevel
{
	EASY = 0,
	NORMAL,
	HARD,
	NIGHTMARE
}

public enum FredMobVehicleType
{
	NORMAL = 0,
	NONE,
	JETPACK,
	SNOWBALL,
	SNOWMOBILE,
	BIRD
}

public enum FredMobWeatherType
{
	NORMAL = 0,
	NONE,
	METEOR,
	LIGHTNING,
	BLIZZARD
}

public enum FredMobBombType
{
	NONE = 0,
	TIMED_BOMB_MISSION
}

public enum FredMobLanguage
{
	ENGLISH = 0,
	/// <summary>
	/// Alias of ENGLISH; both names share 0.
	/// </summary>
	DEFAULT = 0,
	SPANISH = 1,
	PORTUGUESE = 2,
	FRENCH = 3,
	GERMAN = 4,
	ITALIAN = 5,
	KOREAN = 6,
	JAPANESE = 7,
	CHINESE = 8
}

/// <summary>
/// Numbered apart from FredMobLanguage (SPANISH is 2 here, 1 there), so casting between the two
/// changes the language.
/// </summary>
public enum FredMobChallengeLanguage
{
	NONE = 0,
	ENGLISH = 1,
	SPANISH = 2,
	KOREAN = 3,
	CHINESE = 4,
	JAPANESE = 5
}
