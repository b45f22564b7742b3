/// <summary>
/// Enums for track content: gore styles, decoration targets, generator and reference kinds, pickup
/// placement, NPC kinds and reaper states. Each starts at 0, so its zero default is the first
/// member listed.
/// </summary>
public enum ItemGoreType
{
    Spiky = 0,
    Slicy = 1,
    Woody = 2,
    Blunty = 3
};

public enum DecorationTarget
{
    None = 0,
    Track,
    Hill,
    Wall,
    Ceil
}

public enum ItemGeneratorType
{
    None = 0,
    Simple,
    Random,
    Coins,
    CaveDecoration
};

public enum SegmentItemReferenceType
{
    Default = 0,
    Rail,
    Selector
};

public enum PickupLocationType
{
    Floor = 0,
    Air = 1
};

public enum NpcType
{
    None = 0,
    Eskimo = 1,
    EskimoDouble = 2,
    Penguin = 3,
    EskimoCarrier = 4,
    EskimoBombs = 5,
};

public enum ReaperState
{
    NearPlayer = 0,
    NearPlayerWaiting = 1,
    HitPlayer = 2,
    HitPlayerSuccess = 3,
    HitPlayerMiss = 4
};
