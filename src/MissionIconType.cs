/*
 * Mission icon ids, each written out from None 0 to Sun 43, so reordering the list keeps every id.
 */
using UnityEngine;

public enum MissionIconType
{
    None = 0,
    Adrenaline = 1,
    Air = 2,
    Bird = 3,
    Blizzard = 4,
    Buck = 5,
    Crush = 6,
    Danger = 7,
    Distance = 8,
    DoubleJump = 9,
    Frosty = 10,
    Grind = 11,
    Jetpack = 12,
    Jump = 13,
    Lightning = 14,
    Meteor = 15,
    Mob = 16,
    Mystery = 17,
    NearMiss = 18,
    Penguin = 19,
    Skullies = 20,
    Slalom = 21,
    Smack = 22,
    Snowball = 23,
    Snowmobile = 24,
    Spear = 25,
    Speed = 26,
    Treasure = 27,
    Vehicle = 28,
    Life = 29,
    Shield = 30,
    LuckyBreak = 31,
    Resurrect = 32,
    SafetySpring = 33,
    Vault = 34,
    Warp = 35,
    Skip = 36,
    Highscore = 37,
    Fruit = 38,
    Chicken = 39,
    Cake = 40,
    Shop = 41,
    FieldKick = 42,
	Sun = 43,
    /// <summary>
    /// ENUM_SIZE is 44, one past Sun and equal to the member count including None, so it can size
    /// per-icon arrays.
    /// </summary>
    ENUM_SIZE = 44
};
