using UnityEngine;

/// <summary>
/// One lightning strike handed out by LightningPool. It stands for life seconds and then switches
/// itself off, which gives it back to the pool. A moving strike creeps across the ground towards
/// the player at moveSpeed.
/// </summary>
public class Lightning : MonoBehaviour
{
	public bool move;
	public float moveSpeed = 5f;
	public float life;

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
		life -= Time.deltaTime;
		if (life <= 0f)
		{
			gameObject.SetActive(false);
		}
	}
}
