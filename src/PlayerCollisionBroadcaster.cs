/*
 * Checks for overlaps between a sphere around the player and registered receivers, which are
 * sorted into three layers, and passes each hit to the player or its magnet. Register and
 * Unregister act at once, except while Update is testing: then they are queued and applied when
 * the pass ends, so the lists don't change mid-loop. Initialize must run before any Register or
 * Unregister, because it creates the per-layer lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCollisionBroadcaster : MonoBehaviour
{
    /// <summary>
    /// These queues hold changes requested while updating is true. An opposite request for an
    /// emitter that is already queued cancels that entry instead of being queued as well.
    /// </summary>
    private List<PlayerCollisionReceiver> receiversToRemove = new List<PlayerCollisionReceiver>( STARTING_QUEUE_SIZE );
    private List<PlayerCollisionReceiver> receiversToAdd = new List<PlayerCollisionReceiver>( STARTING_QUEUE_SIZE );
    private const int STARTING_QUEUE_SIZE = 1024;

    public Vector3 offset;
    public float radius = 1f;

    /// <summary>
    /// The array is indexed by the integer value of PlayerCollisionLayer, so a receiver's layer
    /// must map to 0, 1 or 2.
    /// </summary>
    private List<PlayerCollisionReceiver>[] receivers;
    private Transform trans;
    
    private bool updating;
    private PlayerAvatar player;
    
    public void Initialize( PlayerAvatar player )
    {
        this.trans = transform;
        this.player = player;

        receivers = new List<PlayerCollisionReceiver>[3];

        for ( int layer = 0; layer < 3; layer++ )
        {
            receivers[layer] = new List<PlayerCollisionReceiver>(STARTING_QUEUE_SIZE);
        }
    }

    public void Register( PlayerCollisionReceiver emitter )
    {
        // add immediately
        if ( !updating )
        {
            receivers[(int)emitter.collisionLayer].Add( emitter );
        }
        // handle immediate adds/removes in the same frame
        else if ( receiversToRemove.Contains( emitter ) )
        {
            receiversToRemove.Remove( emitter );
        }
        else
        {
            receiversToAdd.Add( emitter );
        }
    }

    public void Unregister( PlayerCollisionReceiver emitter )
    {
        if ( !updating )
        {
            List<PlayerCollisionReceiver> list = receivers[(int)emitter.collisionLayer];
            int index = list.IndexOf(emitter);
            if (index >= 0)
            {
                // This is a swap-remove. The last element fills the gap, so nothing shifts, but
                // the order of the receivers changes.
                list[index] = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        else if ( receiversToAdd.Contains( emitter ) )
        {
            receiversToAdd.Remove( emitter );
        }
        else
        {
            receiversToRemove.Add( emitter );
        }
    }

    public void Update()
    {
        // Each of these guards skips the whole pass, including the queued adds and removes, which
        // wait for a frame that gets past the guards.
        if ( PauseManager.Pause )
            return;

        if ( !player )
            return;

        if ( !player.Alive )
            return;

        if ( !player.physics.IsCharControllerEnabled() )
        {
            return;
        }

        updating = true;
        
        for ( int i = 0; i < 3; i++ )
        {
            PlayerCollisionLayer layer = (PlayerCollisionLayer)i;

            float layerRadius = radius;
            switch ( layer )
            {
                case PlayerCollisionLayer.Pickup:
                    // Pickups are tested at the magnet's radius. The other layers use this
                    // component's radius.
                    layerRadius = player.magnet.MagentRadius;
                    break;
            }

            TestCollision( layer, layerRadius, null );
        }
                
        updating = false;
        // add anything that was created during the last frame
        for ( int i = 0; i < receiversToAdd.Count; i++ )
        {
            Register( receiversToAdd[i] );
        }
        receiversToAdd.Clear();

        // remove anything that was destroyed during update
        for ( int i = 0; i < receiversToRemove.Count; i++ )
        {
            Unregister( receiversToRemove[i] );
        }
        receiversToRemove.Clear();
    }

    public void TestCollision( PlayerCollisionLayer layer, float layerRadius, string tagFilter )
    {
        Vector3 offsetPos = trans.TransformPoint( offset );
        List<PlayerCollisionReceiver> activeReceivers = receivers[ (int)layer ];
        // The loop walks from the end. If a handler swap-removes the current receiver while
        // updating is false, the element moved into this slot came from the end and was already
        // tested.
        for ( int i = activeReceivers.Count - 1; i >= 0; i-- )
        {
            PlayerCollisionReceiver receiver = activeReceivers[ i ];
            // Destroyed or inactive receivers are skipped but stay registered.
            if ( receiver && receiver.gameObject.activeInHierarchy )
            {
                // A null or empty tagFilter tests every receiver, and Update always passes null.
                if ( !string.IsNullOrEmpty( tagFilter ) && receiver.tag != tagFilter )
                    continue;

                // Overlap is tested with squared distances. With radii 1 and 0.5, centers closer
                // than 1.5 apart, a squared distance under 2.25, count as a hit.
                if ( ( receiver.position - offsetPos ).sqrMagnitude < ( layerRadius + receiver.radius ) * ( layerRadius + receiver.radius ) )
                {
                    switch ( layer )
                    {
                        case PlayerCollisionLayer.Item:
                            Item component = activeReceivers[ i ].GetComponent< Item >();
                            if ( component )
                            {
                                player.ItemHit( component, null );
                            }
                            break;
                        case PlayerCollisionLayer.Pickup:
                            Item component2 = activeReceivers[ i ].GetComponent< Item >();
                            if ( component2 )
                            {
                                player.magnet.ItemPickedUp( component2, null );
                            }
                            break;
                        case PlayerCollisionLayer.NPC:
                            Avatar component3 = activeReceivers[ i ].GetComponent< Avatar >();
                            if ( component3 )
                            {
                                player.AvatarHit( component3 );
                            }
                            break;
                    }
                }
            }
        }
    }

    public void OnDrawGizmosSelected()
    {
        // The gizmo shows only the base radius, not the magnet radius used for pickups.
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere( transform.TransformPoint( offset ), radius );
    }
}
