using UnityEngine;

/// <summary>
/// A spear trap (its collider is tagged "Spear": the avatar dies impaled on it). Once it has hit
/// the player its collider is switched off, so it strikes only once. The hit counts as a triggered
/// trap.
/// </summary>
public class Spear : MonoBehaviour
{
	/// <summary>
	/// The avatar set off a trap: it counts in the flags and, for the player, is reported.
	/// </summary>
	public static void CountTrap(Avatar avatar)
	{
		avatar.flags.TriggerTraps++;
		avatar.flags.TriggerTrapsLife++;
		avatar.flags.TriggerTrapsAll++;
		if (avatar.IsPlayer)
		{
			MissionEventFactory.DispatchMissionEvent(MissionEvent.TRAP_TRIGGERED, 1);
		}
	}

	public void HitPlayer()
	{
		CountTrap(CharHelper.GetAvatar());
		if (collider != null)
		{
			collider.enabled = false;
		}
	}
}
