/*
 * Mission shop action kinds, None 0 through Skip 5.
 */
using UnityEngine;

public enum MissionShopType
{
    None,
    Buy,
    SpendCash,
    MaxOutUpgrade,
    Consume,
	Skip,
}
