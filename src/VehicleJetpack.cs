/// <summary>
/// The jetpack. The avatar keeps it in its own slot, so it can be held together with another
/// vehicle.
/// </summary>
public class VehicleJetpack : Vehicle
{
}
