using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The body's ragdoll. Nothing is simulated: it holds which members were hurt.
/// </summary>
public class AvatarRagdoll : MonoBehaviour
{
	/// <summary>
	/// The limbs that can be hurt.
	/// </summary>
	public Transform[] members = new Transform[0];

	[HideInInspector]
	public List<Transform> hurtMembers = new List<Transform>();

	public void EnableRagdoll()
	{
	}

	public void HurtRandomMember()
	{
		if (members.Length > 0)
		{
			hurtMembers.Add(members[Random.Range(0, members.Length)]);
		}
	}
}
