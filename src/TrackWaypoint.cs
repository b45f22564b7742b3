using UnityEngine;

/// <summary>
/// One point of a chunk's centre line: where it is, its frame (forward along the track, normal up
/// from the floor, tangent across it to the right), the half width of the floor there, the ceiling
/// height above the floor and the distance from the start of its chunk.
/// </summary>
public class TrackWaypoint
{
	public Vector3 position;
	public Vector3 forward;
	public Vector3 normal;
	public Vector3 tangent;
	public float halfWidth;
	public float ceilingHeight;

	/// <summary>
	/// Distance along the track from the start of the chunk that holds the waypoint.
	/// </summary>
	public float trackDistanceAbsolute;

	/// <summary>
	/// The point in the middle of the floor; the same as position.
	/// </summary>
	public Vector3 positionMiddle
	{
		get { return position; }
	}

	/// <summary>
	/// The point on the floor tangentDistance across the track from the middle (positive to the
	/// right).
	/// </summary>
	public Vector3 GetTrackPosition(float tangentDistance)
	{
		return position + tangent * tangentDistance;
	}

	/// <summary>
	/// Height of the ceiling above the floor; the ceiling is flat, so it is the same at any
	/// distance across the track.
	/// </summary>
	public float GetFloorCeilDistance(float pathTangentDistance)
	{
		return ceilingHeight;
	}
}
