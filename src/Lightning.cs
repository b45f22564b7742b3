using UnityEngine;

/// <summary>
/// One lightning strike handed out by LightningPool. It stands for life seconds and then switches
/// itself off, which gives it back to the pool. A moving strike creeps across the ground towards
/// the player at moveSpeed. A strike that reaches the player (within hitRadius) hits him once.
/// </summary>
public class Lightning : MonoBehaviour
{
	public bool move;
	public float moveSpeed = 5f;
	public float life;
	public float hitRadius = 2f;

	public void OnEnable()
	{
		if (collider != null)
		{
			collider.enabled = true;
		}
	}

	/// <summary>
	/// A hazard whose collider is within reach of the player hits him as the engine hands a
	/// touched trigger on (OnTriggerEnter); its collider is then switched off, so it hits once.
	/// </summary>
	public static void HitPlayerInReach(Component hazard, float reach)
	{
		PlayerAvatar player = CharHelper.Available ? CharHelper.GetAvatar() : null;
		Collider hazardCollider = hazard.collider;
		if (player != null && player.Alive && hazardCollider != null && hazardCollider.enabled
			&& (player.trans.position - hazard.transform.position).sqrMagnitude < reach * reach)
		{
			hazardCollider.enabled = false;
			player.SendMessage("OnTriggerEnter", hazardCollider);
		}
	}

	public void Update()
	{
		if (PauseManager.Pause)
		{
			return;
		}
		if (move)
		{
			PlayerAvatar player = CharHelper.GetAvatar();
			if (player != null)
			{
				Vector3 toPlayer = player.trans.position - transform.position;
				toPlayer.y = 0f;
				transform.position += toPlayer.normalized * moveSpeed * Time.deltaTime;
			}
		}
		HitPlayerInReach(this, hitRadius);
		life -= Time.deltaTime;
		if (life <= 0f)
		{
			gameObject.SetActive(false);
		}
	}
}
