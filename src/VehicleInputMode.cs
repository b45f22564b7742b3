/// <summary>
/// How a vehicle takes the player's touches.
/// </summary>
public enum VehicleInputMode
{
	Multi,
	Single
}
