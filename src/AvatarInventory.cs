/*
 * Defines an inventory interface of shields, lives, safety springs, lucky break clovers, early
 * starts, resurrects and a skill. Every method is virtual with a neutral default (counts of zero,
 * no-op adds and consumes, skill id -1 and a null skill item), so a plain instance acts as an
 * empty inventory.
 */
using UnityEngine;

public class AvatarInventory : MonoBehaviour
{
	public virtual int GetShields()
	{
		return 0;
	}

	public virtual void ConsumeShield()
	{
	}

	public virtual void AddShield()
	{
	}

	public virtual int GetMaxLives()
	{
		return 0;
	}

	public virtual int GetLives()
	{
		return 0;
	}

	public virtual void ConsumeLife()
	{
	}

	public virtual void AddLife()
	{
	}

	public virtual void AddLifeNextSession()
	{
	}

	public virtual int GetSafetySprings()
	{
		return 0;
	}

	public virtual void ConsumeSafetySpring()
	{
	}

	public virtual int GetLuckyBreakClovers()
	{
		return 0;
	}

	public virtual void ConsumeLuckyBreakClover()
	{
	}

	public virtual void Reset()
	{
	}

	public virtual int GetEarlyStarts()
	{
		return 0;
	}

	public virtual void ConsumeEarlyStart()
	{
	}

	public virtual int GetResurrectCost()
	{
		return 0;
	}

	public virtual void ConsumeResurrect()
	{
	}

	public virtual int GetSkillId()
	{
		return -1;
	}

	public virtual ItemInfo GetSkillItem(bool isPre)
	{
		return null;
	}
}
