using System;

/// <summary>
/// Difficulty settings that apply from a distance on: the range of weather levels drawn there.
/// </summary>
[Serializable]
public class DifficultyByDistance
{
	public int minWeatherLevel;
	public int maxWeatherLevel;
}
