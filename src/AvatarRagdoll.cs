using UnityEngine;

/// <summary>
/// The body's ragdoll. Nothing is simulated.
/// </summary>
public class AvatarRagdoll : MonoBehaviour
{
	public void EnableRagdoll()
	{
	}

	public void HurtRandomMember()
	{
	}
}
