/*
 * One ghost sample: time, chunk, normalized track distance, local rotation, position offset,
 * animation flags and two animation values.
 */
using UnityEngine;

public struct GhostRecordedPosition
{
    public float time;
    public int chunkNumber;
    public float trackDistanceNormalized;
    public Quaternion localRotation;
    public Vector3 trackPositionOffset;

    public GhostRecorderAnimationFlags animationFlags;
    public float animationTrackRotation;
    public float animationBrakingDirection;
};
