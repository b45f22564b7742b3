using UnityEngine;

/// <summary>
/// The ring shown when the magnet pulls in a pickup. Nothing is drawn.
/// </summary>
public class MagnetParticleEffect : MonoBehaviour
{
	public void PlayEffect(float radius)
	{
	}
}
