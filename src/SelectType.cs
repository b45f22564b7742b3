/// <summary>
/// Selectable categories, none 0 through character 7.
/// </summary>
public enum SelectType
{
    none,
    Hat,
    Scarf,
    Snowboard,
    Snowmobile,
    Jetpack,
    Snowball,
    character,
}
