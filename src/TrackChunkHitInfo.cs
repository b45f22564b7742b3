using UnityEngine;

/// <summary>
/// Where a point stands against a chunk of track. The default value (chunk null) means no chunk
/// was found. Distances are measured from the chunk's centre line at the matching waypoint:
/// pathTangetDistance across the track (positive to the right), pathPlaneDistance above the floor
/// plane. hitPoint, hitNormal and hitForward describe the floor under the point; hitDistance is
/// the point's height above it, and hitPlatform tells that a platform stood in for the floor.
/// </summary>
public struct TrackChunkHitInfo
{
	public TrackChunk chunk;
	public TrackWaypoint waypoint;
	public Vector3 hitPoint;
	public Vector3 hitNormal;
	public Vector3 hitForward;
	public float hitDistance;
	public bool hitPlatform;
	public float pathTangetDistance;
	public float pathPlaneDistance;

	/// <summary>
	/// Distance along the whole track from its start to the waypoint.
	/// </summary>
	public float pathDistanceAbsolute;
}
