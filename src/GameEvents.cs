/*
 * Holds the avatar state-change event name, the same text as AvatarChangeState.NAME.
 */
using UnityEngine;

public class GameEvents {

    public const string AvatarChangeState = "AvatarChangeState";
}
