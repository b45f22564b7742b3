/// <summary>
/// The vehicle a rider uses; None is riding the snowboard.
/// </summary>
public enum VehicleType
{
	None,
	Snowmobile,
	Jetpack,
	JetpackBomb,
	Snowball,
	Bird
}
