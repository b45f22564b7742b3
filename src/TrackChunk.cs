using UnityEngine;

/// <summary>
/// One piece of track: a centre line sampled every WAYPOINT_STEP (interpolatedWaypoints) from its
/// start to its end (waypoints holds those two ends), with the floor and sides of its segment. It
/// answers where a point stands against it. A chunk claims the space between the planes across
/// its start and its end, up to twice its half width to either side, from BELOW_REACH under the
/// floor to ABOVE_REACH over it.
/// </summary>
public class TrackChunk
{
	private const float WAYPOINT_STEP = 2f;
	private const float BELOW_REACH = 30f;
	private const float ABOVE_REACH = 100f;

	public int id;
	public Segment segment;

	/// <summary>
	/// Distance along the whole track from its start to the start of this chunk.
	/// </summary>
	public float absoluteDistance;

	public TrackWaypoint[] waypoints;
	public TrackWaypoint[] interpolatedWaypoints;
	public TrackMeshGenerator trackMeshGenerator;
	public SidewallMeshGenerator sidewallMeshGenerator;

	private float length;

	/// <summary>
	/// Lays the chunk from start with the given heading (degrees about up, 0 along +z), falling at
	/// the segment's slope; the heading changes evenly by turn degrees up to the end.
	/// </summary>
	public TrackChunk(int id, Segment segment, float length, float turn, Vector3 start, float heading, float absoluteDistance)
	{
		this.id = id;
		this.segment = segment;
		this.length = length;
		this.absoluteDistance = absoluteDistance;

		int steps = Mathf.Max(1, Mathf.CeilToInt(length / WAYPOINT_STEP));
		interpolatedWaypoints = new TrackWaypoint[steps + 1];
		Vector3 position = start;
		for (int i = 0; i <= steps; i++)
		{
			float distance = length * i / steps;
			Quaternion rotation = Quaternion.Euler(segment.slope, heading + turn * distance / length, 0f);
			TrackWaypoint waypoint = new TrackWaypoint();
			waypoint.forward = rotation * Vector3.forward;
			waypoint.normal = rotation * Vector3.up;
			waypoint.tangent = rotation * Vector3.right;
			waypoint.halfWidth = segment.halfWidth;
			waypoint.ceilingHeight = segment.ceilingHeight;
			waypoint.trackDistanceAbsolute = distance;
			if (i > 0)
			{
				// Each step follows the mean direction of its two ends, so the steps add up to length.
				position += (interpolatedWaypoints[i - 1].forward + waypoint.forward).normalized * (length / steps);
			}
			waypoint.position = position;
			interpolatedWaypoints[i] = waypoint;
		}
		waypoints = new TrackWaypoint[] { interpolatedWaypoints[0], interpolatedWaypoints[steps] };

		trackMeshGenerator = new TrackMeshGenerator();
		trackMeshGenerator.type = segment.floorType;
		trackMeshGenerator.hasFloor = segment.hasFloor;

		if (segment.hasLeftWall || segment.hasRightWall || segment.hasCeiling)
		{
			SidewallMeshGeneratorWall walls = new SidewallMeshGeneratorWall();
			walls.sideWallHeight = segment.wallHeight;
			sidewallMeshGenerator = walls;
		}
		else
		{
			sidewallMeshGenerator = new SidewallMeshGenerator();
		}
		sidewallMeshGenerator.hasLeftWall = segment.hasLeftWall;
		sidewallMeshGenerator.hasRightWall = segment.hasRightWall;
		sidewallMeshGenerator.hasCeiling = segment.hasCeiling;
	}

	/// <summary>
	/// The start of the chunk's centre line.
	/// </summary>
	public Vector3 position
	{
		get { return interpolatedWaypoints[0].position; }
	}

	public float Length()
	{
		return length;
	}

	public TrackWaypoint FirstWaypoint()
	{
		return interpolatedWaypoints[0];
	}

	/// <summary>
	/// The floor at trackDistance from the chunk's start, on the centre line.
	/// </summary>
	public TrackChunkHitInfo CalculateHitInfo(float trackDistance)
	{
		TrackChunkHitInfo info = new TrackChunkHitInfo();
		info.chunk = this;
		info.waypoint = WaypointInterpolator.InterpolateFromTrackDistance(interpolatedWaypoints, trackDistance);
		info.hitPoint = info.waypoint.position;
		info.hitNormal = info.waypoint.normal;
		info.hitForward = info.waypoint.forward;
		info.pathDistanceAbsolute = absoluteDistance + info.waypoint.trackDistanceAbsolute;
		return info;
	}

	/// <summary>
	/// Where point stands against the waypoint nearest to it on the centre line (clamped to the
	/// chunk's ends); hitPoint is the point dropped onto the floor plane along the normal.
	/// </summary>
	public TrackChunkHitInfo CalculateHitInfo(Vector3 point)
	{
		float bestSqrDistance = float.MaxValue;
		float trackDistance = 0f;
		for (int i = 0; i + 1 < interpolatedWaypoints.Length; i++)
		{
			TrackWaypoint a = interpolatedWaypoints[i];
			TrackWaypoint b = interpolatedWaypoints[i + 1];
			Vector3 step = b.position - a.position;
			float t = Mathf.Clamp01(Vector3.Dot(point - a.position, step) / step.sqrMagnitude);
			float sqrDistance = (point - (a.position + step * t)).sqrMagnitude;
			if (sqrDistance < bestSqrDistance)
			{
				bestSqrDistance = sqrDistance;
				trackDistance = Mathf.Lerp(a.trackDistanceAbsolute, b.trackDistanceAbsolute, t);
			}
		}

		TrackChunkHitInfo info = CalculateHitInfo(trackDistance);
		Vector3 offset = point - info.waypoint.position;
		info.pathTangetDistance = Vector3.Dot(offset, info.waypoint.tangent);
		info.pathPlaneDistance = Vector3.Dot(offset, info.waypoint.normal);
		info.hitDistance = info.pathPlaneDistance;
		info.hitPoint = point - info.waypoint.normal * info.pathPlaneDistance;
		return info;
	}

	/// <summary>
	/// True when point lies in the space the chunk claims; hitInfo is filled either way.
	/// </summary>
	public bool IsPointInside(Vector3 point, out TrackChunkHitInfo hitInfo)
	{
		hitInfo = CalculateHitInfo(point);
		TrackWaypoint first = waypoints[0];
		TrackWaypoint last = waypoints[waypoints.Length - 1];
		return Vector3.Dot(point - first.position, first.forward) >= 0f
			&& Vector3.Dot(point - last.position, last.forward) < 0f
			&& Mathf.Abs(hitInfo.pathTangetDistance) <= hitInfo.waypoint.halfWidth * 2f
			&& hitInfo.pathPlaneDistance > -BELOW_REACH
			&& hitInfo.pathPlaneDistance < ABOVE_REACH;
	}

	/// <summary>
	/// Straight-line distance from position to the nearest point of the centre line samples.
	/// </summary>
	public float GetMinDistanceToPosition(Vector3 position)
	{
		float min = float.MaxValue;
		for (int i = 0; i < interpolatedWaypoints.Length; i++)
		{
			min = Mathf.Min(min, Vector3.Distance(position, interpolatedWaypoints[i].position));
		}
		return min;
	}
}
