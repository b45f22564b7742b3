using UnityEngine;

/// <summary>
/// One meteor handed out by MeteorPool. It flies straight ahead at speed and lands on the floor of
/// its target chunk (the weather aims it at its impact there), or at the latest after
/// travelDistance. If asked, it leaves a
/// meteor rock on the chunk it lands on, as a trap item of that chunk. Landing switches it off,
/// which gives it back to the pool. A meteor that reaches the player (within hitRadius times its
/// scale) hits him.
/// </summary>
public class Meteor : MonoBehaviour
{
	public float speed = 150f;
	public float travelDistance = 200f;
	public int meteorType;
	public float hitRadius = 2f;

	[HideInInspector]
	public TrackChunk targetChunk;
	[HideInInspector]
	public bool createMeteorItem;
	[HideInInspector]
	public bool meteorItemExplodesWhenPlayerNear;

	private float travelled;

	public void OnEnable()
	{
		travelled = 0f;
		if (collider != null)
		{
			collider.enabled = true;
		}
	}

	public void Update()
	{
		if (PauseManager.Pause)
		{
			return;
		}
		float step = Mathf.Min(speed * Time.deltaTime, travelDistance - travelled);
		transform.position += transform.forward * step;
		travelled += step;
		Lightning.HitPlayerInReach(this, hitRadius * transform.localScale.x);
		TrackChunkHitInfo below = (targetChunk != null) ? targetChunk.CalculateHitInfo(transform.position) : new TrackChunkHitInfo();
		if (below.chunk != null && below.pathPlaneDistance <= 0f)
		{
			// It lands on its chunk's floor.
			transform.position = below.hitPoint;
			Land();
		}
		else if (travelled >= travelDistance)
		{
			Land();
		}
	}

	private void Land()
	{
		if (createMeteorItem && targetChunk != null)
		{
			TrackChunkBehavior chunk = MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath.GetChunkBehavior(targetChunk);
			if (chunk != null)
			{
				chunk.QueueItem(meteorItemExplodesWhenPlayerNear ? "meteorexploding" : "meteor", ItemType.Trap, transform.position);
			}
		}
		targetChunk = null;
		gameObject.SetActive(false);
	}
}
