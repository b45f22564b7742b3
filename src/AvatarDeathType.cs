/// <summary>
/// Twelve death kinds valued zero to eleven; None is the default.
/// </summary>
public enum AvatarDeathType
{
    None,
    Cut,
    BluntImpact,
    Lava,
    Acid,
    Impale,
    Explode,
    KilledByPlayerHit,
    FallIntoAbyss,
    Electrocuted,
    KilledByReaper,
    KilledByPlayerSmash
}
