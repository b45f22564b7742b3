using UnityEngine;

/// <summary>
/// The game camera: it stays behind and above the player by offset (in the player's frame) and
/// looks at it.
/// </summary>
public class CameraFollowPlayer : MonoBehaviorSingleton<CameraFollowPlayer>
{
	public Vector3 offset = new Vector3(0f, 4f, -8f);

	public void LateUpdate()
	{
		PlayerAvatar player = CharHelper.GetAvatar();
		if (player == null)
		{
			return;
		}
		Transform target = player.transform;
		base.transform.position = target.TransformPoint(offset);
		base.transform.LookAt(target.position);
	}
}
