/*
 * Trail target for a vehicle. It registers with the pool once at Start instead of by distance, and
 * optionally keeps itself just ahead of its parent along the player's forward direction. Its
 * Update replaces the base one entirely, with no pause check, no range handling and no landing
 * reset. It draws while the player is in SNOWBALL_SLIDING or any state in states, using the
 * reversed normal of the surface hit below as the up vector.
 */
using UnityEngine;

public class VehicleTrailTarget : SnowTrailTarget {
    /// <summary>
    /// Extra player states, besides SNOWBALL_SLIDING, that allow drawing.
    /// </summary>
    public ActionCode[] states;

    Vector3 initialOffset;
    public bool forwardOffset = true;

    public override void Start () {
        base.Start ();
        pool.addNode (this, maxTrailSize); 
        // The Start-time localPosition is later added directly to the parent's world position.
        initialOffset = transform.localPosition;
    }

    public override void Update () {
        if (!player) {
            return;
        }

        if (forwardOffset) {
            // The 0.1 step along the player's forward keeps the target slightly ahead of its
            // parent.
            transform.position = transform.parent.position + initialOffset + player.trans.forward * .1F;
        }
        bool canDrawTrail = player.avatarStateMachine.GetCurrentState () == ActionCode.SNOWBALL_SLIDING;
        for (int i = 0; i < states.Length; ++i) {
            canDrawTrail |= player.avatarStateMachine.GetCurrentState () == states [i];
        }

        if (canDrawTrail) {
            UpdateTrailSegments (player.physics.lastChunkBelowHitInfo.hitNormal * -1.0f);
        }
    }
}
