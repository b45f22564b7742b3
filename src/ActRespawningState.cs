/// <summary>
/// Seven respawn states, valued zero to six in declaration order.
/// </summary>
public enum ActRespawningState
{
    LINEAL,
    PARABOLIC,
    FALL,
    END,
    EXIT_PORTAL,
    EXIT_PORTAL_END,
    SPLINE
}
