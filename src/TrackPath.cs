/*
 * Keeps the ordered list of live track chunks, asks the generator for new ones to follow the last,
 * and hands removed ones back to TrackChunkBehaviorPool. A parallel list of chunk lengths in
 * creation order lets callers turn a chunk index plus a 0..1 fraction into total track distance.
 * Queries walk the live list in order to step forward or backward along the track, or to find
 * which chunk lies under a probe point. The below-queries refine the chunk's own hit with physics
 * raycasts against the track surface and, optionally, a sphere cast for platforms.
 * CheckTrackCollisionAvatar builds on them to push an avatar off walls and ceilings and snap it to
 * the floor.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackPath
{
    /// <summary>
    /// Radius of the downward sphere cast in CheckPlatformCollision.
    /// </summary>
    private const float SPHERE_CAST_RADIUS = 0.5f;
    /// <summary>
    /// Steepest slope, in degrees from world up, onto which CheckTrackCollisionAvatar pulls the
    /// avatar down, for the track floor and for platforms.
    /// </summary>
    private const float MAX_SNAP_ANGLE = 45f;
    /// <summary>
    /// Gap of 0.075 units left under the probe point when CheckTrackCollisionAvatar snaps onto a
    /// platform.
    /// </summary>
    private const float PLATFORM_SNAP_MIN_DISTANCE = 75e-3f;
    /// <summary>
    /// Steepest surface, in degrees from world up, that CheckPlatformCollision accepts as a
    /// platform.
    /// </summary>
    public const float MAX_FLOOR_ANGLE = 75f;

    private TrackGenerator generator;
    private Vector3 defaultPosition;
    private Quaternion defaultRotation;

    /// <summary>
    /// Live chunks in the order they were added, which the ahead and behind walks treat as track
    /// order; the path holds them until they go back to the pool or move to another path.
    /// </summary>
    private List<TrackChunkBehavior> chunksAlive = new List<TrackChunkBehavior> ();
    /// <summary>
    /// Lengths in creation order; removing single chunks leaves this list untouched and only
    /// RemoveAllChunks and MigrateChunksTo clear it, so its indices can run ahead of chunksAlive.
    /// </summary>
    private List<float> createdSegmentsLength = new List<float> (100); //created chunks length

    public TrackPath (TrackGenerator generator, Vector3 defaultPosition, Quaternion defaultRotation)
    {
        this.generator = generator;
        this.defaultPosition = defaultPosition;
        this.defaultRotation = defaultRotation;
    }

    public int ChunksAliveCount {
        get {
            return chunksAlive.Count;
        }
    }

    public TrackGenerator Generator {
        get {
            return generator;
        }
    }

    public void AddChunk ()
    {
        // Passes the current last chunk, null on an empty path, together with the default pose.
        TrackChunkBehavior newChunk = generator.GetNextChunk (GetLastChunk (), defaultPosition, defaultRotation);
        AddChunk (newChunk);
    }

    public void AddStraightChunk (float chunkLenght)
    {
        TrackChunkBehavior newChunk = generator.GetStraightChunk (chunkLenght, GetLastChunk (), defaultPosition, defaultRotation);
        AddChunk (newChunk);
    }

    /// <summary>
    /// A null chunk from the generator is ignored; otherwise its length is recorded, it joins the
    /// live list, and the generator places items on it.
    /// </summary>
    private void AddChunk (TrackChunkBehavior newChunk)
    {
        if (newChunk != null) {
            createdSegmentsLength.Add (newChunk.chunk.Length ());
            chunksAlive.Add (newChunk);
            generator.AddItemsChunk (newChunk);
        }
    }

    public void RemoveAllChunks ()
    {
        createdSegmentsLength.Clear ();
        // Takes the last entry on each pass until the list is empty; each removal returns the
        // behavior to the pool.
        while (chunksAlive.Count > 0) {
            RemoveChunkBehavior (chunksAlive [chunksAlive.Count - 1]);
        }
    }

    /// <summary>
    /// Sums the recorded lengths before index id and adds the given fraction of chunk id, or
    /// returns -1 when id is past the recorded lengths. With lengths 10, 20 and 30, id 2 and 0.5 it
    /// gives 10 + 20 + 15 = 45.
    /// </summary>
    public float GetTrackDistanceUpToChunk (int id, float distanceNormalized)
    {
        if (id >= createdSegmentsLength.Count) {
            return -1;
        }

        float distance = 0f;

        for (int i = 0; i < id; i++) {
            distance += createdSegmentsLength [i];
        }

        distance += createdSegmentsLength [id] * distanceNormalized;

        return distance;
    }

    /// <summary>
    /// Scans from the newest end and returns null when the chunk is not live.
    /// </summary>
    public TrackChunkBehavior GetChunkBehavior (TrackChunk chunk)
    {
        for (int i = chunksAlive.Count - 1; i >= 0; i--) {
            if (chunksAlive [i].chunk == chunk)
                return chunksAlive [i];
        }
        return null;
    }

    /// <summary>
    /// Scans from the oldest end and returns the first behavior whose chunk has this id, or null.
    /// </summary>
    public TrackChunkBehavior GetChunkBehavior (int id)
    {
        for (int i = 0; i < chunksAlive.Count; i++) {
            if (chunksAlive [i].chunk.id == id)
                return chunksAlive [i];
        }
        return null;
    }

    public bool IsChunkAlive (TrackChunk chunk)
    {
        return GetChunkIndex (chunk) >= 0;
    }

    /// <summary>
    /// Returns -1 when the chunk is not live; the ahead and behind walks and the next-chunk scans
    /// start from this index.
    /// </summary>
    public int GetChunkIndex (TrackChunk chunk)
    {
        for (int i = chunksAlive.Count - 1; i >= 0; i--) {
            if (chunksAlive [i].chunk == chunk)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// i advances only when nothing was removed, because RemoveAt shifts the next entry into slot
    /// i. Each removed behavior goes back to the pool, while recorded lengths are kept.
    /// </summary>
    public void RemoveChunksWithIdBelow (int id)
    {
        int i = 0;
        while (i < chunksAlive.Count)
        {
            if (chunksAlive [i].chunk.id < id) {
                TrackChunkBehaviorPool.Instance.ReturnInstance (chunksAlive [i]);
                chunksAlive.RemoveAt (i);
            } else {
                i++;
            }
        }
    }

    /// <summary>
    /// Removes only the newest matching entry and returns it to the pool; an unknown chunk does
    /// nothing.
    /// </summary>
    public void RemoveChunk (TrackChunk chunk)
    {
        for (int i = chunksAlive.Count - 1; i >= 0; i--) {
            if (chunksAlive [i].chunk == chunk) {
                TrackChunkBehaviorPool.Instance.ReturnInstance (chunksAlive [i]);
                chunksAlive.RemoveAt (i);
                break;
            }

        }
    }

    /// <summary>
    /// Appends every live chunk to otherPath in order, recording their current lengths there, then
    /// empties this path without returning anything to the pool, so otherPath now holds them. This
    /// path's length history is dropped rather than copied.
    /// </summary>
    public void MigrateChunksTo (TrackPath otherPath)
    {
        for (int i = 0; i < chunksAlive.Count; i++) {
            otherPath.chunksAlive.Add (chunksAlive [i]);
            otherPath.createdSegmentsLength.Add (chunksAlive [i].chunk.Length ());
        }
        chunksAlive.Clear ();
        createdSegmentsLength.Clear ();
    }

    public void RemoveChunkBehavior (TrackChunkBehavior chunk)
    {
        // List.Remove reports whether the behavior was present, so one that is not on this path is
        // not returned to the pool.
        if (chunksAlive.Remove (chunk)) {
            TrackChunkBehaviorPool.Instance.ReturnInstance (chunk);
        }
    }

    public TrackChunkBehavior GetLastChunkBehavior ()
    {
        if (chunksAlive.Count > 0) {
            return chunksAlive [chunksAlive.Count - 1];
        }
        return null;
    }

    public TrackChunk GetFirstChunk ()
    {
        if (chunksAlive.Count > 0) {
            return chunksAlive [0].chunk;
        }
        return null;
    }

    public TrackChunk GetLastChunk ()
    {
        if (chunksAlive.Count > 0) {
            return chunksAlive [chunksAlive.Count - 1].chunk;
        }
        return null;
    }
    /// <summary>
    /// Returns null when the chunk is the last one or is not live.
    /// </summary>
    public TrackChunk GetNextChunk (TrackChunk chunk)
    {
        for (int i = 0; i < chunksAlive.Count; i++) {
            if (chunksAlive [i].chunk == chunk && i + 1 < chunksAlive.Count) {
                return chunksAlive [i + 1].chunk;
            }
        }
        return null;
    }

    public TrackChunkBehavior GetNextChunkBehavior (TrackChunk chunk)
    {
        for (int i = 0; i < chunksAlive.Count; i++) {
            if (chunksAlive [i].chunk == chunk && i + 1 < chunksAlive.Count) {
                return chunksAlive [i + 1];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first live chunk, in track order, whose segment matches.
    /// </summary>
    public TrackChunkBehavior GetFirstChunkBehaviorBelongToSegment (Segment segment)
    {
        for (int i = 0; i < chunksAlive.Count; i++) {
            if (chunksAlive [i].chunk.segment == segment) {
                return chunksAlive [i];
            }
        }
        return null;
    }

    /// <summary>
    /// Walks forward through chunksAlive, subtracting what remains of each chunk until the target
    /// falls inside one, then asks that chunk for hit info at the local distance. Example: chunk
    /// length 10, at 8, distance 5 gives 8 + 5 &gt; 10, so 3 is carried over to the next chunk,
    /// which starts at 0, and the result is taken at 3 on it. Running past the last chunk yields a
    /// default hit info.
    /// </summary>
    public TrackChunkHitInfo GetChunkAheadInfo (TrackChunk fromChunk, float fromChunkDistance, float distance)
    {
        int indexOfChunkAhead = GetChunkIndex (fromChunk);

        while (fromChunk != null && fromChunkDistance + distance > fromChunk.Length ()) {
            distance -= (fromChunk.Length () - fromChunkDistance);
            indexOfChunkAhead++;
            if (indexOfChunkAhead < chunksAlive.Count) {
                fromChunk = chunksAlive [indexOfChunkAhead].chunk;
                fromChunkDistance = 0f;
            } else {
                fromChunk = null;
            }
        }

        if (fromChunk != null) {
            return fromChunk.CalculateHitInfo (fromChunkDistance + distance);
        }
        return new TrackChunkHitInfo ();
    }

    /// <summary>
    /// Mirrors GetChunkAheadInfo by stepping to earlier chunks, starting each one at its full
    /// length. Example: at 2, going back 5 onto a previous chunk of length 10 leaves 3, so the
    /// result is taken at 10 - 3 = 7. Passing the first chunk yields a default hit info.
    /// </summary>
    public TrackChunkHitInfo GetChunkBehindInfo (TrackChunk fromChunk, float fromChunkDistance, float distance)
    {
        int indexOfChunkAhead = GetChunkIndex (fromChunk);

        while (fromChunk != null && fromChunkDistance - distance < 0f) {
            distance -= fromChunkDistance;
            indexOfChunkAhead--;
            if (indexOfChunkAhead >= 0) {
                fromChunk = chunksAlive [indexOfChunkAhead].chunk;
                fromChunkDistance = fromChunk.Length ();
            } else {
                fromChunk = null;
            }
        }

        if (fromChunk != null) {
            return fromChunk.CalculateHitInfo (fromChunkDistance - distance);
        }
        return new TrackChunkHitInfo ();
    }

    public TrackChunkHitInfo GetChunkBelowInfo (Vector3 pos, Vector3 down, Vector3 fwd, float radius)
    {
        return GetChunkBelowInfo (pos, down, fwd, radius, true);
    }

    public TrackChunkHitInfo GetChunkBelowInfoWithoutPlatforms (Vector3 pos, Vector3 down, Vector3 fwd, float radius)
    {
        return GetChunkBelowInfo (pos, down, fwd, radius, false);
    }

    /// <summary>
    /// Probes a point radius along down from pos. Among the chunks that contain it, keeps the one
    /// whose reported waypoint is nearest; a tie keeps the earlier chunk. With no match, the
    /// default hit info, whose chunk is null, is returned without any physics refinement.
    /// </summary>
    private TrackChunkHitInfo GetChunkBelowInfo (Vector3 pos, Vector3 down, Vector3 fwd, float radius, bool includePlatforms)
    {
        TrackChunkHitInfo bestHitInfoSoFar = new TrackChunkHitInfo (); // keep the best, closer to the real track waypoint
        TrackChunkHitInfo curHitInfo;
        float minSqrDist = float.MaxValue;
        
        Vector3 downAbsoluteStart = pos + down * radius;
        for (int i = 0; i < chunksAlive.Count; i++) {
            if (chunksAlive [i].chunk.IsPointInside (downAbsoluteStart, out curHitInfo)) {
                float sqrDist = (downAbsoluteStart - curHitInfo.waypoint.position).sqrMagnitude;
                if (sqrDist < minSqrDist) {
                    minSqrDist = sqrDist;
                    bestHitInfoSoFar = curHitInfo;
                }
            }
        }

        if (bestHitInfoSoFar.chunk != null) {
            SmoothTrackHitInfo (ref bestHitInfoSoFar, pos, down, fwd, radius);
            if (includePlatforms) {
                CheckPlatformCollision (ref bestHitInfoSoFar, pos, down, radius);
            }
        }
        return bestHitInfoSoFar;
    }

    public TrackChunkHitInfo GetChunkBelowInfo (TrackChunk chunk, Vector3 pos, Vector3 down, Vector3 fwd, float radius)
    {
        return GetChunkBelowInfo (chunk, pos, down, fwd, radius, true);
    }

    public TrackChunkHitInfo GetChunkBelowInfoWithoutPlatforms (TrackChunk chunk, Vector3 pos, Vector3 down, Vector3 fwd, float radius)
    {
        return GetChunkBelowInfo (chunk, pos, down, fwd, radius, false);
    }

    /// <summary>
    /// Skips the containment search and uses the caller's chunk; CheckTrackCollisionAvatar uses
    /// this to re-query the same chunk after moving the avatar.
    /// </summary>
    private TrackChunkHitInfo GetChunkBelowInfo (TrackChunk chunk, Vector3 pos, Vector3 down, Vector3 fwd, float radius, bool includePlatforms)
    {
        TrackChunkHitInfo info = chunk.CalculateHitInfo (pos + down * radius);
        
        SmoothTrackHitInfo (ref info, pos, down, fwd, radius);
        if (includePlatforms) {
            CheckPlatformCollision (ref info, pos, down, radius);
        }
        return info;
    }
    
    /// <summary>
    /// Replaces the chunk's computed surface with the physics surface under pos when a raycast on
    /// the masked layer hits within 3 units at less than 63 degrees from up. If the probes 1 unit
    /// ahead and 1 unit behind also hit such a surface, the three normals and points are averaged
    /// and the point is lifted 0.02 along the averaged normal; otherwise the single hit is used.
    /// With no acceptable hit the info stays as the chunk computed it.
    /// </summary>
    private void SmoothTrackHitInfo (ref TrackChunkHitInfo hitInfo, Vector3 pos, Vector3 down, Vector3 fwd, float radius)
    {
        RaycastHit raycastHit;
        bool hit = Physics.Raycast (pos, down, out raycastHit, 3f, 1 << 11);

        if (hit && Mathf.Acos (Vector3.Dot (raycastHit.normal, Vector3.up)) < 63f * Mathf.Deg2Rad) {
            RaycastHit raycastHitFront;
            RaycastHit raycastHitBack;

            bool hitFront = Physics.Raycast (pos + fwd * 1.0f, down, out raycastHitFront, 3f, 1 << 11);
            bool hitBack = Physics.Raycast (pos - fwd * 1.0f, down, out raycastHitBack, 3f, 1 << 11);

            if (hitFront && hitBack && Mathf.Acos (Vector3.Dot (raycastHitFront.normal, Vector3.up)) < 63f * Mathf.Deg2Rad
                && Mathf.Acos (Vector3.Dot (raycastHitBack.normal, Vector3.up)) < 63f * Mathf.Deg2Rad) {
                hitInfo.hitNormal = (raycastHit.normal + raycastHitBack.normal + raycastHitFront.normal) * 0.33333334f;
                hitInfo.hitPoint = (raycastHit.point + raycastHitBack.point + raycastHitFront.point) * 0.33333334f + hitInfo.hitNormal * 0.02f;
            } else {
                hitInfo.hitNormal = raycastHit.normal;
                hitInfo.hitPoint = raycastHit.point;
            }

            // Both distances are measured from the probe point, not from pos, to the new plane,
            // and the stored forward is projected flat onto that plane.
            hitInfo.hitDistance = hitInfo.pathPlaneDistance = MathUtils.PointPlaneDistance (pos + down * radius, hitInfo.hitNormal, hitInfo.hitPoint);
            hitInfo.hitForward = MathUtils.PointPlaneProjection (hitInfo.hitForward, hitInfo.hitNormal, Vector3.zero).normalized;
        }
    }

    /// <summary>
    /// Sphere-casts down from pos on a separate layer mask, reaching radius + 100 units. A platform
    /// replaces the track hit only when its surface is under MAX_FLOOR_ANGLE and the probe point is
    /// closer to its plane than to the track plane. pathPlaneDistance keeps the track value, so
    /// callers can tell the two apart by hitDistance and hitPlatform.
    /// </summary>
    private void CheckPlatformCollision (ref TrackChunkHitInfo hitInfo, Vector3 pos, Vector3 down, float radius)
    {
        RaycastHit raycastHit;
        bool hit = Physics.SphereCast (pos, SPHERE_CAST_RADIUS, down, out raycastHit, radius + 100f, 1 << 13);

        if (hit && Vector3.Angle (Vector3.up, raycastHit.normal) < MAX_FLOOR_ANGLE) {
            float distance = MathUtils.PointPlaneDistance (pos + down * radius, raycastHit.normal, raycastHit.point);

            if (Mathf.Abs (distance) < Mathf.Abs (hitInfo.pathPlaneDistance)) {
                hitInfo.hitPlatform = true;
                hitInfo.hitNormal = raycastHit.normal;
                hitInfo.hitPoint = raycastHit.point;
                // The track forward is levelled, then projected onto the platform plane and
                // renormalised.
                Vector3 hitFwd = hitInfo.hitForward;
                hitFwd.y = 0f;
                hitFwd = hitFwd.normalized;
                hitInfo.hitForward = MathUtils.PointPlaneProjection (hitFwd, hitInfo.hitNormal, Vector3.zero).normalized;
                hitInfo.hitDistance = distance;
            }
        }
    }

    /// <summary>
    /// Considers only chunks after fromChunk; when fromChunk is not live the index is -1 + 1 = 0,
    /// so the scan starts at the first chunk. A candidate must lie within maxTangentDistance
    /// sideways and maxTrackDistance from the plane, and no deeper below the plane than its wall
    /// height (9999.9 for sidewalls that are not walls). The candidate with the smallest sideways
    /// offset wins.
    /// </summary>
    public TrackChunkHitInfo GetChunkAheadAndBelowInfo (TrackChunk fromChunk, Vector3 pos, Vector3 down, float radius, float maxTangentDistance, float maxTrackDistance)
    {
        TrackChunkHitInfo bestHitInfoSoFar = new TrackChunkHitInfo (); // keep the best, closer to the real track waypoint
        TrackChunkHitInfo curHitInfo;
        float minTrackTangetDistance = float.MaxValue;

        Vector3 downAbsoluteStart = pos + down * radius;
        int indexOfNextChunk = GetChunkIndex (fromChunk) + 1;
        for (int i = indexOfNextChunk; i < chunksAlive.Count; i++) {
            if (chunksAlive [i].chunk.IsPointInside (downAbsoluteStart, out curHitInfo)) {
                float chunkFloorY = 9999.9f;
                if (chunksAlive [i].chunk.sidewallMeshGenerator.type == SidewallMeshGeneratorType.Wall) {
                    chunkFloorY = ((SidewallMeshGeneratorWall)chunksAlive [i].chunk.sidewallMeshGenerator).sideWallHeight;
                }
                if (Mathf.Abs (curHitInfo.pathTangetDistance) < maxTangentDistance && curHitInfo.pathPlaneDistance > -chunkFloorY && Mathf.Abs (curHitInfo.pathPlaneDistance) < maxTrackDistance
                    && Mathf.Abs (curHitInfo.pathTangetDistance) < minTrackTangetDistance) {
                    minTrackTangetDistance = Mathf.Abs (curHitInfo.pathTangetDistance);
                    bestHitInfoSoFar = curHitInfo;
                }
            }
        }
        return bestHitInfoSoFar;
    }

    /// <summary>
    /// Distance from the player to the newest chunk as that chunk measures it, or 0 on an empty
    /// path.
    /// </summary>
    public float GetLastChunkDistanceToPlayer (PlayerAvatar player)
    {
        TrackChunkBehavior lastChunkBehavior = GetLastChunkBehavior ();
        if (lastChunkBehavior != null) {
            return lastChunkBehavior.chunk.GetMinDistanceToPosition (player.trans.position);
        }
        return 0f;
    }

    /// <summary>
    /// Track length still ahead of the player: the rest of the chunk under the player plus every
    /// later live chunk. Example: chunk length 20, player waypoint at 5 and later chunks of 30 and
    /// 40 give 15 + 70 = 85. With no chunk below, 9999.9 is returned.
    /// </summary>
    public float GetLastChunkTrackDistanceToPlayer (PlayerAvatar player)
    {
        TrackChunk chunkBelow = player.physics.lastChunkBelowHitInfo.chunk;

        float distance;
        if (chunkBelow != null) {
            distance = chunkBelow.Length () - player.physics.lastChunkBelowHitInfo.waypoint.trackDistanceAbsolute;
            int indexOfNextChunk = GetChunkIndex (chunkBelow) + 1;

            for (int i = indexOfNextChunk; i < chunksAlive.Count; i++) {
                distance += chunksAlive [i].chunk.Length ();
            }
        } else {
            distance = 9999.9f;
        }
        return distance;
    }

    /// <summary>
    /// Resolves the avatar against the chunk below in a fixed order: side walls, the walls of a
    /// walled chunk just ahead, the ceiling, the floor, and last the platform snap. Each stage that
    /// moves position re-queries the same chunk, so later stages see updated distances.
    /// forceSlideMove is set by a deep wall or ceiling hit and blocks the floor's wall-side lift.
    /// Returns the final hit info, or the unrefined empty info when no chunk is below.
    /// </summary>
    public TrackChunkHitInfo CheckTrackCollisionAvatar (ref Vector3 position, ref Quaternion rotation, ref CollisionFlags lastMoveCollisionFlags,
                                                        Vector3 down, Vector3 forward, bool snapToTrack)
    {
        TrackChunkHitInfo hitInfo = GetChunkBelowInfo(position, down, forward, 1f);
        TrackChunk chunk = hitInfo.chunk;

        if (chunk == null)
        {
            return hitInfo;
        }

        float pathTangentDistance = hitInfo.pathTangetDistance;
        float halfWidth = hitInfo.waypoint.halfWidth;
        float pathPlaneDistance = hitInfo.pathPlaneDistance;
        // Depth below the plane that still counts as inside the chunk; only wall sidewalls set a
        // real height.
        float chunkFloorY = 9999f;

        if (chunk.sidewallMeshGenerator is SidewallMeshGeneratorWall)
        {
            chunkFloorY = ((SidewallMeshGeneratorWall)chunk.sidewallMeshGenerator).sideWallHeight;
        }
        
        bool forceSlideMove = false;
        
        // Left/Right Wall
        if ((pathTangentDistance > halfWidth - 1f && hitInfo.chunk.sidewallMeshGenerator.hasRightWall) ||
            (pathTangentDistance < -halfWidth + 1f && hitInfo.chunk.sidewallMeshGenerator.hasLeftWall))
        {
            // The wall zone starts 1 unit inside the half width. Example: halfWidth 5 and offset
            // 4.5 on a right-walled chunk give a penetration of 0.5, pushed back along the tangent
            // toward the centre.
            float penetration = Mathf.Abs(pathTangentDistance) - (halfWidth - 1f);

            if (penetration < 2f)
            {
                Vector3 push = hitInfo.waypoint.tangent * -Mathf.Sign(pathTangentDistance) * penetration;

                position += push;

                // Close to the surface, the avatar also turns toward the track forward at up to
                // 360 degrees per second when the signed angle from its heading to that forward
                // has the opposite sign to its side offset.
                if (hitInfo.hitDistance < 1f)
                {
                    Vector3 a = rotation * Vector3.forward, b = hitInfo.hitForward;

                    if (Mathf.Sign(pathTangentDistance) * MathUtils.AngleSigned(a, b, hitInfo.hitNormal) < 0)
                    {
                        rotation = MathUtils.RotateTowards(rotation, Quaternion.LookRotation(b, hitInfo.hitNormal), 360f * Time.deltaTime);
                    }
                }
            }
            else
            {
                // A penetration of 2 or more counts as a side collision: the avatar moves along
                // the chunk's first-waypoint forward by its offset to the chunk position, the
                // Sides flag is raised, and the floor's wall-side lift is disabled.
                Vector3 forwardWaypointDiff = Vector3.Project(hitInfo.chunk.position - position, hitInfo.chunk.FirstWaypoint().forward);
                lastMoveCollisionFlags |= CollisionFlags.Sides;
                position += forwardWaypointDiff;
                forceSlideMove = true;
            }
            
            hitInfo = GetChunkBelowInfo(hitInfo.chunk, position, down, forward, 1f);
            pathTangentDistance = hitInfo.pathTangetDistance;
            halfWidth = hitInfo.waypoint.halfWidth;
            pathPlaneDistance = hitInfo.pathPlaneDistance;
        }
        
        // Ahead Segment
        if (!hitInfo.chunk.sidewallMeshGenerator.hasLeftWall || !hitInfo.chunk.sidewallMeshGenerator.hasRightWall)
        {
            TrackChunk next = GetNextChunk(hitInfo.chunk);

            if (next != null && (next.sidewallMeshGenerator.hasRightWall || next.sidewallMeshGenerator.hasLeftWall))
            {
                TrackWaypoint firstWaypoint = next.FirstWaypoint();
                float distanceToNextChunk = (hitInfo.chunk.Length() - hitInfo.waypoint.trackDistanceAbsolute);
                float nextChunkHalfWidth = firstWaypoint.halfWidth + distanceToNextChunk;

                if ((pathTangentDistance > nextChunkHalfWidth - 1f && next.sidewallMeshGenerator.hasRightWall) ||
                    (pathTangentDistance < -nextChunkHalfWidth + 1f && next.sidewallMeshGenerator.hasLeftWall))
                {
                    float penetration = Mathf.Abs(pathTangentDistance) - (nextChunkHalfWidth - 1f);
                    Vector3 push = hitInfo.waypoint.tangent * -Mathf.Sign(pathTangentDistance) * penetration;
                    
                    position += push;
                    
                    hitInfo = GetChunkBelowInfo(hitInfo.chunk, position, down, forward, 1f);
                    pathTangentDistance = hitInfo.pathTangetDistance;
                    halfWidth = hitInfo.waypoint.halfWidth;
                    pathPlaneDistance = hitInfo.pathPlaneDistance;
                }
            }
        }

        // Ceiling
        if (hitInfo.chunk.sidewallMeshGenerator.hasCeiling)
        {
            // The ceiling zone starts 2 units below the ceiling height at this sideways offset.
            // Example: ceiling 6 and plane distance 4.5 give a penetration of 0.5, pushed along
            // the negative waypoint normal; 2 or more triggers the same side-collision slide as
            // the walls.
            float ceilDistance = hitInfo.waypoint.GetFloorCeilDistance(pathTangentDistance);
            
            if (pathPlaneDistance > ceilDistance - 2f)
            {
                float penetration = pathPlaneDistance - (ceilDistance - 2f);

                if (penetration < 2f)
                {
                    Vector3 push = -hitInfo.waypoint.normal * penetration;

                    position += push;
                }
                else
                {
                    Vector3 forwardWaypointDiff = Vector3.Project(hitInfo.chunk.position - position, hitInfo.chunk.FirstWaypoint().forward);
                    lastMoveCollisionFlags |= CollisionFlags.Sides;
                    position += forwardWaypointDiff;
                    forceSlideMove = true;
                }

                hitInfo = GetChunkBelowInfo(hitInfo.chunk, position, down, forward, 1f);
                pathTangentDistance = hitInfo.pathTangetDistance;
                halfWidth = hitInfo.waypoint.halfWidth;
                pathPlaneDistance = hitInfo.pathPlaneDistance;
            }
        }
        
        // Floor
        if (hitInfo.chunk.trackMeshGenerator.hasFloor)
        {
            // Below the plane but beyond the half width on a walled side, the avatar is lifted
            // back to the plane along the hit normal.
            if (pathPlaneDistance < 0f && !forceSlideMove &&
                ((pathTangentDistance > halfWidth && hitInfo.chunk.sidewallMeshGenerator.hasRightWall) ||
                 (pathTangentDistance < -halfWidth && hitInfo.chunk.sidewallMeshGenerator.hasLeftWall)))
            {
                position += hitInfo.hitNormal * -pathPlaneDistance;
            }
            else if (pathTangentDistance <= halfWidth + 0.5f && pathTangentDistance >= -halfWidth - 0.5f)
            {
                if (pathPlaneDistance > -2f && pathPlaneDistance < 0f ||
                    (snapToTrack && Mathf.Abs(pathPlaneDistance) < 2f))
                {
                    if (pathPlaneDistance < 0f ||
                        (!hitInfo.hitPlatform && Vector3.Angle(Vector3.up, hitInfo.hitNormal) < MAX_SNAP_ANGLE))
                    {
                        position += hitInfo.hitNormal * -pathPlaneDistance;
                    }
                }
                else if (pathPlaneDistance < -2f && pathPlaneDistance > -chunkFloorY)
                {
                    position += (hitInfo.waypoint.tangent * Mathf.Sign(pathTangentDistance) * (halfWidth + 1f - Mathf.Abs(pathTangentDistance)));
                    hitInfo = GetChunkBelowInfo(hitInfo.chunk, position, down, forward, 1f);
                    rotation = Quaternion.LookRotation(hitInfo.waypoint.forward, hitInfo.hitNormal);
                }
            }
        }

        // With snapToTrack, a platform hit less than 2 units below is raised so that
        // PLATFORM_SNAP_MIN_DISTANCE remains; a hitDistance of -0.5 moves 0.575 along the normal.
        if (snapToTrack && hitInfo.hitPlatform && Mathf.Abs(hitInfo.hitDistance) < 2f && hitInfo.hitDistance < 0f &&
            Vector3.Angle(Vector3.up, hitInfo.hitNormal) < MAX_SNAP_ANGLE)
        {
            position += hitInfo.hitNormal * -(hitInfo.hitDistance - PLATFORM_SNAP_MIN_DISTANCE);
        }

        return hitInfo;
    }

    public bool HasItem (string itemId)
    {
        for (int i = 0; i < chunksAlive.Count; i++) {
            if (chunksAlive [i].HasItem (itemId)) {
                return true;
            }
        }

        return false;
    }

    public bool HasItemType (ItemType itemType)
    {
        for (int i = 0; i < chunksAlive.Count; i++) {
            if (chunksAlive [i].HasItemType (itemType)) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Drains each chunk's item queue in track order until amountToCreate items are made. The
    /// counter is checked after each creation, so a value of zero or less still creates one item if
    /// any queue has work.
    /// </summary>
    public void CreateItemsInQueue (int amountToCreate)
    {
        for (int i = 0; i < chunksAlive.Count; i++) {
            while (chunksAlive [i].CreateItemsInQueue ()) {
                amountToCreate--;
                if (amountToCreate <= 0) {
                    return;
                }
            }
        }
    }
}
