using GarvaRo.SimpleJSON;
using UnityEngine;
using Debuger;

/// <summary>
/// Mission goals; values are implicit, so append new ones at the end.
/// </summary>
public enum MissionType
{
    None,
    CollectItem,
    EquipVehicle,
    SurviveWeather,
    AirTime,
    NoAccidentsDistance,
    TrapTriggered,
    ReachDistance,
    ActionJump,
    ActionDoubleJump,
    ActionSlalom,
    ActionStomp,
    CollectSkullies,
    CollectSkulliesCombo,
    ReachAdrenalineMultiplier,
    HoldAdrenalineMultiplier,
    HitEskimo,
    SmashEskimo,
    NearMiss,
    SprintDistance,
    DestroyItem,
    TravelDistanceVehicle,
    UseWarp,
    TravelDistanceWarp,
    CollectSkulliesTreasureCave,
    KillNpcs,
    UseShield,
    UseSafetySpring,
    SurviveTime,
    UseResurrect,
    GetLuckyBreak,
    RailGrindDistance,
    ReaperCloseDistance,
    LeaveEskimoBehind,
    ScorePoints,
    CollectSkulliesOnAir,
    FieldKick,
};
