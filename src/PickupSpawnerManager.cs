/*
 * Decides which pickup, if any, goes at each item slot of the track, and returns its item id
 * string or an empty string. Reset rolls the per-match chances and seeds a distance threshold for
 * each pickup type. GetNextItemId then tries the types in a fixed priority order. Each
 * ShouldCreate check applies its own gates (game mode, per-match caps, player state, one already
 * on the track) before a shared distance test. That test compares the slot's absolute track
 * distance with the type's threshold and, on success, pushes the threshold forward by a random
 * gap. Reset has to run before a match's first GetNextItemId, because the thresholds start at
 * zero.
 */
using System;
using UnityEngine;

public class PickupSpawnerManager : MonoBehaviorSingleton<PickupSpawnerManager>
{
    /// <summary>
    /// Rolled once per match in Reset. When false, this type is skipped for the whole match
    /// whatever the distance.
    /// </summary>
    private bool createMysteryBox;
    private bool createBuck;

    public int MaxBucksSpawnedPerMatch = 1;
    /// <summary>
    /// Counts bucks handed out since the last Reset. The other caps instead read collected counts
    /// from the player flags.
    /// </summary>
    int bucksSpawned;
    public int MaxPlayerBucks = 10;
    public float MinDistanceBetweenBucks = 3000f;
    public float MaxDistanceBetweenBucks = 12000f;
    public float BuckProbabilityMatch = 0.25f;
    /// <summary>
    /// Each next...Distance field is an absolute track distance at or beyond which its pickup type
    /// becomes eligible again.
    /// </summary>
    float nextBuckDistance;

    public int MaxMysteryBoxesCollectedPerMatch = 1;
    public float MinDistanceBetweenMysteryBoxes = 3000f;
    public float MaxDistanceBetweenMysteryBoxes = 6000f;
    public float MysteryBoxProbabilityMatch = 0.5f;
    float nextMysteryBoxDistance;

    public int MaxLifesCollectedPerMatch = 1;
    public float MinDistanceBetweenLifes = 4000f;
    public float MaxDistanceBetweenLifes = 8000f;
    float nextLifeDistance;

    public int MaxShieldsCollectedPerMatch = 1;
    public float MinDistanceBetweenShields = 4000f;
    public float MaxDistanceBetweenShields = 8000f;
    float nextShieldDistance;

    public float MinDistanceBetweenTreasures = 500f;
    public float MaxDistanceBetweenTreasures = 2000f;
    float nextTreasureDistance;

    public float MinDistanceBetweenPoints = 250f;
    public float MaxDistanceBetweenPoints = 500f;
    float nextPointsDistance;

    public float MinDistanceBetweenWarps = 2000f;
    public float MaxDistanceBetweenWarps = 6000f;
    float nextWarpDistance;

    private PlayerAvatar player;
    private AvatarFlags playerFlags;
    private AvatarInventory playerInventory;

    /// <summary>
    /// startingDistance is the absolute track distance the match starts at, and each threshold
    /// lands a random gap past it. For example, 1000 plus Range(3000, 12000) puts the first buck
    /// somewhere between 1000 and 13000.
    /// </summary>
    public void Reset(float startingDistance)
    {
        // With the defaults of 0.5 and 0.25, about half of matches allow a mystery box and a
        // quarter allow a buck.
        createMysteryBox = UnityEngine.Random.value < MysteryBoxProbabilityMatch;
        createBuck = UnityEngine.Random.value < BuckProbabilityMatch;

        bucksSpawned = 0;

        nextBuckDistance = startingDistance + UnityEngine.Random.Range(MinDistanceBetweenBucks, MaxDistanceBetweenBucks);
        nextMysteryBoxDistance = startingDistance + UnityEngine.Random.Range(MinDistanceBetweenMysteryBoxes, MaxDistanceBetweenMysteryBoxes);
        nextLifeDistance = startingDistance + UnityEngine.Random.Range(MinDistanceBetweenLifes, MaxDistanceBetweenLifes);
        nextShieldDistance = startingDistance + UnityEngine.Random.Range(MinDistanceBetweenShields, MaxDistanceBetweenShields);
        nextTreasureDistance = startingDistance + UnityEngine.Random.Range(MinDistanceBetweenTreasures, MaxDistanceBetweenTreasures);
        nextPointsDistance = startingDistance + UnityEngine.Random.Range(MinDistanceBetweenPoints, MaxDistanceBetweenPoints);
        nextWarpDistance = startingDistance + UnityEngine.Random.Range(MinDistanceBetweenWarps, MaxDistanceBetweenWarps);
    }

    public string GetNextItemId(ItemReference itemReference, TrackChunk chunk)
    {
        // No pickups are placed while the tutorial runs.
        if (TrackManager.Instance.TutorialActive)
        {
            return string.Empty;
        }

        // The avatar, its flags and its inventory are fetched once and cached. Until an avatar
        // exists, each call returns empty and no threshold moves.
        if (player == null)
        {
            player = CharHelper.GetAvatar();
            if (player == null)
            {
                return string.Empty;
            }

            playerFlags = player.flags;
            playerInventory = player.inventory;
        }

        // The checks short-circuit in this order, so only the first type that passes moves its
        // threshold. A later type that is already due stays due and can win at the next slot.
        if (this.ShouldCreateBuck(itemReference, chunk))
        {
            // Counted here, so the count rises only when a buck id is actually returned.
            this.bucksSpawned++;
            return "buck";
        }
        else if (this.ShouldCreateMysteryBox(itemReference, chunk))
        {
            return "mysterybox";
        }
        else if (this.ShouldCreateShield(itemReference, chunk))
        {
            return "shield";
        }
        else if (this.ShouldCreateLife(itemReference, chunk))
        {
            return "Life";
        }
        else if (this.ShouldCreateTreasure(itemReference, chunk))
        {
            return "treasure";
        }
        else if (this.ShouldCreateWarp(itemReference, chunk))
        {
            return "warp";
        }
        else if (this.ShouldCreatePoints(itemReference, chunk))
        {
            // Random.Range with int bounds excludes the upper bound, so any index of the array can
            // be picked.
            return ItemIds.ITEM_IDS_POINTS[UnityEngine.Random.Range(0, ItemIds.ITEM_IDS_POINTS.Length)];
        }

        return string.Empty;
    }

    private bool ShouldCreateMysteryBox(ItemReference itemReference, TrackChunk chunk)
    {
        if (!createMysteryBox)
        {
            return false;
        }

        if (!GameModeManager.AllowItemMysteryBox())
        {
            return false;
        }

        // Caps the boxes the player has collected this match, not the boxes spawned. The
        // HasItemType check below keeps a second box off the track while one is still out there.
        if (playerFlags.collectedMysteryBoxes >= MaxMysteryBoxesCollectedPerMatch)
        {
            return false;
        }

        if (TrackManager.Instance.HasItemType(ItemType.MysteryBox))
        {
            return false;
        }

        return this.ShouldCreateTest(itemReference, chunk, ref nextMysteryBoxDistance, MinDistanceBetweenMysteryBoxes, MaxDistanceBetweenMysteryBoxes);
    }

    private bool ShouldCreateBuck(ItemReference itemReference, TrackChunk chunk)
    {
        if (!createBuck)
        {
            return false;
        }

        if (!GameModeManager.AllowItemBuck())
        {
            return false;
        }

        if (bucksSpawned >= MaxBucksSpawnedPerMatch)
        {
            return false;
        }

        // Bucks stop appearing once the player's hard cash is at or above MaxPlayerBucks, which is
        // 10 by default.
        if (PlayerAccount.GameData.PlayerHardCash >= MaxPlayerBucks)
        {
            return false;
        }

        if (TrackManager.Instance.HasItemType(ItemType.Buck))
        {
            return false;
        }

        return this.ShouldCreateTest(itemReference, chunk, ref nextBuckDistance, MinDistanceBetweenBucks, MaxDistanceBetweenBucks);
    } 

    private bool ShouldCreateShield(ItemReference itemReference, TrackChunk chunk)
    {
        if (!GameModeManager.AllowItemShield())
        {
            return false;
        }

        // No shield is offered while the player still holds one.
        if (playerInventory.GetShields() > 0)
        {
            return false;
        }

        if (playerFlags.collectedShields >= this.MaxShieldsCollectedPerMatch)
        {
            return false;
        }

        if (TrackManager.Instance.HasItemType(ItemType.Shield))
        {
            return false;
        }

        return this.ShouldCreateTest(itemReference, chunk, ref nextShieldDistance, MinDistanceBetweenShields, MaxDistanceBetweenShields);
    }

    private bool ShouldCreateLife(ItemReference itemReference, TrackChunk chunk)
    {
        if (!GameModeManager.AllowItemLife())
        {
            return false;
        }

        if (playerFlags.collectedLifes >= this.MaxLifesCollectedPerMatch)
        {
            return false;
        }

        // Together with the cap above, this offers a life only while none has been collected this
        // match.
        if (playerFlags.collectedLifes > 0)
        {
            return false;
        }

        if (TrackManager.Instance.HasItemType(ItemType.Life))
        {
            return false;
        }

        return this.ShouldCreateTest(itemReference, chunk, ref nextLifeDistance, MinDistanceBetweenLifes, MaxDistanceBetweenLifes);
    }

    private bool ShouldCreateTreasure(ItemReference itemReference, TrackChunk chunk)
    {
        if (!GameModeManager.AllowItemTreasure())
        {
            return false;
        }

        return this.ShouldCreateTest(itemReference, chunk, ref nextTreasureDistance, MinDistanceBetweenTreasures, MaxDistanceBetweenTreasures);
    }

    private bool ShouldCreatePoints(ItemReference itemReference, TrackChunk chunk)
    {
        if (!GameModeManager.AllowItemPoints())
        {
            return false;
        }

        return this.ShouldCreateTest(itemReference, chunk, ref nextPointsDistance, MinDistanceBetweenPoints, MaxDistanceBetweenPoints);
    }


    private bool ShouldCreateWarp(ItemReference itemReference, TrackChunk chunk)
    {
        if (!GameModeManager.AllowItemPortal())
		{
			return false;
		}

        // Warps are not placed while the player is inside a portal.
        if (TrackManager.Instance.InsidePortal)
        {
            return false;
        }

        return this.ShouldCreateTest(itemReference, chunk, ref nextWarpDistance, MinDistanceBetweenWarps, MaxDistanceBetweenWarps);
    }

    /// <summary>
    /// Turns the slot's local track distance into an absolute one: it interpolates the chunk's
    /// waypoints and adds the chunk's own absolute offset, then truncates the sum to an int.
    /// </summary>
    private bool ShouldCreateTest(ItemReference itemReference, TrackChunk chunk, ref float nextGeneratedDistance, float minDistance, float maxDistance)
    {
        TrackWaypoint waypoint = WaypointInterpolator.InterpolateFromTrackDistance(chunk.interpolatedWaypoints, itemReference.trackDistance);
        int distance = (int)(chunk.absoluteDistance + waypoint.trackDistanceAbsolute);

        // Example for points: with a threshold of 3500, a slot at 3620 passes and the threshold
        // moves to 3620 plus Range(250, 500), say 3920. A slot at 3400 fails and leaves the
        // threshold unchanged.
        bool result = distance >= nextGeneratedDistance;
        if (result)
        {
            nextGeneratedDistance = distance + UnityEngine.Random.Range(minDistance, maxDistance);
        }

        return result;
    }
}
