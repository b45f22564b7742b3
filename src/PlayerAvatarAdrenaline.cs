using System;
using UnityEngine;

/// <summary>
/// The player's adrenaline (held in AvatarFlags.adrenaline, 0 to maxAdrenaline). Bonuses raise it
/// and it drains over time; its level, 1 plus one per full levelSize, multiplies the distance
/// score. Time spent above level 1 is adrenaline time.
/// </summary>
public class PlayerAvatarAdrenaline : MonoBehaviour
{
	public float maxAdrenaline = 100f;

	public float levelSize = 25f;

	public float drainPerSecond = 2f;

	/// <summary>
	/// A trap left behind untouched, at most this far from the player as it falls behind him, is a
	/// near miss, worth this bonus.
	/// </summary>
	public float nearMissDistance = 4f;

	public float nearMissBonus = 10f;

	/// <summary>
	/// For a near miss with its bonus.
	/// </summary>
	public event Action<float> NearMissEvent;

	private AvatarFlags flags;

	private int lastLevel = 1;

	private AvatarFlags Flags
	{
		get
		{
			if (flags == null)
			{
				flags = GetComponent<AvatarFlags>();
			}
			return flags;
		}
	}

	public void AddBonus(float amount)
	{
		Flags.adrenaline = Mathf.Clamp(Flags.adrenaline + amount, 0f, maxAdrenaline);
	}

	/// <summary>
	/// The player left a trap behind untouched (Item): a near miss, when it was close, raises the
	/// adrenaline, is told to NearMissEvent and is reported.
	/// </summary>
	public void TrapPassed(Item trap)
	{
		if (Vector3.Distance(trap.transform.position, transform.position) > nearMissDistance)
		{
			return;
		}
		AddBonus(nearMissBonus);
		if (NearMissEvent != null)
		{
			NearMissEvent(nearMissBonus);
		}
		MissionEventFactory.DispatchNearMissEvent(trap, trap.tag);
	}

	public float GetLevel()
	{
		if (Flags == null)
		{
			return 1f;
		}
		return 1f + Mathf.Floor(Mathf.Min(Flags.adrenaline, maxAdrenaline - 0.001f) / levelSize);
	}

	public void Update()
	{
		if (PauseManager.Pause || Flags == null)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		Flags.adrenaline = Mathf.Max(0f, Flags.adrenaline - drainPerSecond * deltaTime);
		int level = (int)GetLevel();
		if (level > 1)
		{
			Flags.adrenalineTime += deltaTime;
			Flags.adrenalineTimePartial += deltaTime;
			if (Flags.adrenalineTimePartial > 1f)
			{
				Flags.DispatchAdrenalineTimeEvent();
			}
		}
		if (level > lastLevel)
		{
			MissionEventFactory.DispatchMissionEvent(MissionEvent.REACHED_ADRENALINE_MULTIPLIER, level);
		}
		lastLevel = level;
	}
}
