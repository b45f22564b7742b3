using UnityEngine;

/// <summary>
/// Reads a waypoint anywhere along a list of waypoints ordered by their track distance.
/// </summary>
public class WaypointInterpolator
{
	/// <summary>
	/// A new waypoint between the two that enclose trackDistance, blended linearly; a distance
	/// before the first or past the last gives a copy of that end waypoint.
	/// </summary>
	public static TrackWaypoint InterpolateFromTrackDistance(TrackWaypoint[] waypoints, float trackDistance)
	{
		int last = waypoints.Length - 1;
		if (trackDistance <= waypoints[0].trackDistanceAbsolute)
		{
			return Lerp(waypoints[0], waypoints[0], 0f);
		}
		if (trackDistance >= waypoints[last].trackDistanceAbsolute)
		{
			return Lerp(waypoints[last], waypoints[last], 0f);
		}
		int i = 1;
		while (waypoints[i].trackDistanceAbsolute < trackDistance)
		{
			i++;
		}
		TrackWaypoint a = waypoints[i - 1];
		TrackWaypoint b = waypoints[i];
		float t = (trackDistance - a.trackDistanceAbsolute) / (b.trackDistanceAbsolute - a.trackDistanceAbsolute);
		return Lerp(a, b, t);
	}

	private static TrackWaypoint Lerp(TrackWaypoint a, TrackWaypoint b, float t)
	{
		TrackWaypoint w = new TrackWaypoint();
		w.position = Vector3.Lerp(a.position, b.position, t);
		w.forward = Vector3.Lerp(a.forward, b.forward, t).normalized;
		w.normal = Vector3.Lerp(a.normal, b.normal, t).normalized;
		w.tangent = Vector3.Lerp(a.tangent, b.tangent, t).normalized;
		w.halfWidth = Mathf.Lerp(a.halfWidth, b.halfWidth, t);
		w.ceilingHeight = Mathf.Lerp(a.ceilingHeight, b.ceilingHeight, t);
		w.trackDistanceAbsolute = Mathf.Lerp(a.trackDistanceAbsolute, b.trackDistanceAbsolute, t);
		return w;
	}
}
