/// <summary>
/// Seven avatar states valued zero to six; Sliding is the default.
/// </summary>
public enum AvatarState
{
    Sliding,
    Flying,
    HitWall,
    Warp,
    Dead,
    PostDead,
    Grinding
}
