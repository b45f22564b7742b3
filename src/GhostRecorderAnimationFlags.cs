/*
 * Bit flags for a ghost's animation state; Idle is no bits set, and flags combine with | and are
 * tested with &.
 */
using System;

[Flags]
public enum GhostRecorderAnimationFlags
{
    Idle                = 0,
    Sprinting           = 1 << 0,
    Jumping             = 1 << 1,
    DoubleJumping       = 1 << 2,
    OnFloor             = 1 << 3,
    HitSomething        = 1 << 4,
    HitWall             = 1 << 5,
    HitTrip             = 1 << 6,
    HitRecovering       = 1 << 7,
    Stomping            = 1 << 8,
    Braking             = 1 << 9,
    UsingJetpack        = 1 << 10,
    Dead                = 1 << 11,
    EndRaceHit          = 1 << 12,

    /// <summary>
    /// Combined value is 0x1B07 (6919); OnFloor, the hit and recovering bits, and UsingJetpack are
    /// excluded.
    /// </summary>
    AnythingSliding     = Sprinting | Jumping | DoubleJumping | Stomping | Braking | Dead | EndRaceHit,
    /// <summary>
    /// Sets bits 0–15, including the three unnamed bits above EndRaceHit.
    /// </summary>
    Anything            = 0xffff
}
