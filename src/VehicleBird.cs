/// <summary>
/// The bird the avatar hangs from while it flies.
/// </summary>
public class VehicleBird : Vehicle
{
}
