/// <summary>
/// Requirement kinds, numbered StarsNeed 0, CoinsNeed 1, None 2.
/// </summary>
public enum DeblockNeed
{
    StarsNeed,
    CoinsNeed,
    None,
}
