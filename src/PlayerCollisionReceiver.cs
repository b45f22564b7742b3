using UnityEngine;

/// <summary>
/// A sphere the player's broadcaster tests against; it stays registered only while enabled and
/// while an avatar exists.
/// </summary>
public class PlayerCollisionReceiver : MonoBehaviour
{
    public Vector3 offset;
    public float radius = 1f;
    public PlayerCollisionLayer collisionLayer;

    /// <summary>
    /// After EnableFixedPosition the position stays at the captured point even if the object moves.
    /// </summary>
    public Vector3 position
    {
        get
        {
            if ( useFixedPosition )
            {
                return fixedPosition;
            }
            return trans.TransformPoint( offset );
        }
    }

    private Transform trans;

    private bool detectionEnabled;
    private Vector3 fixedPosition;
    private bool useFixedPosition;

    public void Awake()
    {
        trans = transform;
    }

    public void OnEnable()
    {
        useFixedPosition = false;
        EnableDetection();
    }

    public void OnDisable()
    {
        useFixedPosition = false;
        DisableDetection();
    }

    // turn on player collision events
    public void EnableDetection()
    {
        // The flag keeps repeated enable calls from adding the receiver to the broadcaster list
        // twice.
        if ( !detectionEnabled )
        {
            detectionEnabled = true;
            // With no avatar the flag is still set, so the receiver never registers even if an
            // avatar appears later until it is disabled and enabled again.
            if ( CharHelper.GetAvatar() != null )
                CharHelper.GetAvatar().collisionBroadcaster.Register( this );
        }
    }

    // turn off player collision events
    public void DisableDetection()
    {
        if ( detectionEnabled )
        {
            detectionEnabled = false;
            if ( CharHelper.GetAvatar() != null )
                CharHelper.GetAvatar().collisionBroadcaster.Unregister( this );
        }
    }

    // tell the item this avatar is colliding with it
    public void Hit()
    {
        Item item = GetComponent< Item >();
        if ( item )
        {
            item.HitByAvatar( CharHelper.GetAvatar(), null );
        }
        else
        {
            BroadcastMessage( "OnPlayerCollision", SendMessageOptions.DontRequireReceiver );
        }
    }

    // keep track of this position when this object is disabled
    // eg. any items that are collected will go to the last disabled position of the collider.
    public void EnableFixedPosition()
    {
        fixedPosition = trans.TransformPoint( offset );
        useFixedPosition = true;
    }

    public void DisableFixedPosition()
    {
        useFixedPosition = false;
    }
    public void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere( transform.TransformPoint( offset ), radius );
    }
}
