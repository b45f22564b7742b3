using UnityEngine;

/// <summary>
/// The avatar's fixed values: the early start boost, its luck and how long it stays invulnerable
/// after a shield or a lucky break. They are set on the object, as for a prefab.
/// </summary>
public class AvatarAttributes : MonoBehaviour
{
	/// <summary>
	/// Seconds and speed of the warp that an early start gives.
	/// </summary>
	public float EarlyStartDuration = 3f;
	public float EarlyStartSpeed = 60f;

	/// <summary>
	/// Chance (0 to 1) that a deadly hit is survived; a lucky break clover adds LuckCloverAdd.
	/// </summary>
	public float Luck = 0.05f;
	public float LuckCloverAdd = 0.5f;

	public float LuckyBreakInvulnerabilityTime = 2f;
	public float ShieldInvulnerabilityTime = 2f;
}
