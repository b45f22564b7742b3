using UnityEngine;

/// <summary>
/// A spear trap (its collider is tagged "Spear": the avatar dies impaled on it). Once it has hit
/// the player its collider is switched off, so it strikes only once.
/// </summary>
public class Spear : MonoBehaviour
{
	public void HitPlayer()
	{
		if (collider != null)
		{
			collider.enabled = false;
		}
	}
}
