using UnityEngine;

/// <summary>
/// A trigger that switches on the colliders it lists when the avatar enters it.
/// </summary>
public class ColliderEnabler : MonoBehaviour
{
	public Collider[] colliders = new Collider[0];

	public void Hit()
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = true;
		}
	}
}
