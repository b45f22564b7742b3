using UnityEngine;

/// <summary>
/// Hands the avatar's action and speed to the Animator of its model each step ("Action" as the
/// ActionCode number, "Speed" as the forward speed). Nothing is animated in this build; the
/// Animator only holds the values. A model without an Animator gets nothing.
/// </summary>
public class AvatarAnimation : MonoBehaviour
{
	private Avatar avatar;

	private Animator animator;

	public void Initialize()
	{
		avatar = GetComponent<Avatar>();
		animator = GetComponentInChildren<Animator>();
	}

	public void UpdateAnimation()
	{
		if (animator != null)
		{
			animator.SetInteger("Action", (int)avatar.avatarStateMachine.GetCurrentState());
			animator.SetFloat("Speed", avatar.physics.GetSpeedForward());
		}
	}
}
