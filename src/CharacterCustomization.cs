/// <summary>
/// The rider's look that the vehicles built for it take on. No character art is shipped, so it
/// carries nothing; the avatar hands it to VehicleFactory.CreateVehicle.
/// </summary>
public class CharacterCustomization
{
}
