/*
 * Event carrying only a name, one of the two weather constants.
 */
using UnityEngine;

public class WeatherEvent : GameEvent
{	
	public const string STARTED_WEATHER = "startedWeather";
	public const string SURVIVED_WEATHER = "survivedWeather";
	
	public WeatherEvent(string name) : base (name) {}
}
