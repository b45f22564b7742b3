using UnityEngine;

/// <summary>
/// The wind: how strong it blows and which way, relative to the way down the track (-1 full left,
/// 0 straight along, 1 full right). It holds the values; nothing is blown in the stand-in.
/// </summary>
public class WindManager : MonoBehaviorSingleton<WindManager>
{
	public float windMagnitude;

	private float relativeWindDirection;

	public void SetRelativeWindDirection(float relativeWindDirection)
	{
		this.relativeWindDirection = Mathf.Clamp(relativeWindDirection, -1f, 1f);
	}
}
