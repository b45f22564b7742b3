/// <summary>
/// Six accessory kinds valued zero to five; the default value is Hat.
/// </summary>
public enum AvatarAccessoryType
{
    Hat,
    Scarf,
    Snowboard,
    Snowmobile,
    Jetpack,
    Bird
}
