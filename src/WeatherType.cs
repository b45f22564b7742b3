/// <summary>
/// The weather events a run can have. The level table (LevelsData.xml, WeatherType attribute)
/// names them, so the member names must stay as they are.
/// </summary>
public enum WeatherType
{
	None,
	Blizzard,
	Lightning,
	Meteor
}
