using GarvaRo.SimpleJSON;
using UnityEngine;
using Debuger;

/// <summary>
/// Shop-related mission goals.
/// </summary>
public enum MissionShopType
{
    None,
    Buy,
    SpendCash,
    MaxOutUpgrade,
    Consume,
	Skip,
}
