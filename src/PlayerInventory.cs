/*
 * Reports and spends the player's consumables, skill and lives, mostly by handing off to the Shop
 * singleton's inventory. Each consumable getter first applies game-mode rules, meaning Mob mode
 * overrides and the AllowConsumables gate, then reads the count from a cached ItemInfo. Consume
 * and add calls go straight to Shop by item id. Lives are kept locally, and Reset refills them
 * from GetMaxLives plus any bonus banked with AddLifeNextSession. The resurrect cost depends on
 * the count the avatar flags record and is charged against hard cash.
 */
using UnityEngine;

public class PlayerInventory : AvatarInventory
{
    public int maxLives = 1;
    [HideInInspector]
    public int lives;
    [HideInInspector]
    public int livesNextSession;

    public int MinResurrectCost;
    public int MaxResurrectCost = 10000;

    /// <summary>
    /// Holds the last non-negative skill id from Shop, so GetSkillId keeps returning it when Shop
    /// later reports a negative one. It starts at -1.
    /// </summary>
    int skillId = -1;
    ItemInfo skillItem = null;
    /// <summary>
    /// Each item is cached on its first successful lookup. While Shop's instance is null the field
    /// stays null and the lookup is retried on the next call.
    /// </summary>
    ItemInfo shieldItem = null;
    ItemInfo safetySpringItem = null;
    ItemInfo cloverItem = null;
    ItemInfo earlyStartItem = null;

    // This class returns the equipped items from other inventories.
    // All additions/subtractions to these items should happen outside this class.

    public override int GetSkillId()
    {
        int skillId = MonoBehaviorSingletonCreate< Shop >.Instance.GetSkillId();
        if ( skillId >= 0 )
        {
            this.skillId = skillId;
        }
        return this.skillId;
    }

    public override ItemInfo GetSkillItem( bool isPre )
    {
        // This uses the same caching as GetSkillId: a null from Shop returns the last item seen,
        // whatever isPre it was fetched with.
        ItemInfo item = MonoBehaviorSingletonCreate< Shop >.Instance.GetSkillItem( isPre );
        if ( item != null )
        {
            skillItem = item;
        }
        return skillItem;
    }

    /// <summary>
    /// The count is read from the cached ItemInfo on every call, so it follows Shop's changes. A
    /// missing item counts as zero.
    /// </summary>
    int Shields
    {
        get
        {
            int count = 0;
            if ( GetItemShield() != null )
            {
                count = GetItemShield().Count;
            }
            return count;
        }
    }

    int SafetySprings
    {
        get
        {
            int count = 0;
            if ( GetItemSafetySpring() != null )
            {
                count = GetItemSafetySpring().Count;
            }
            return count;
        }
    }

    int LuckyBreakClovers
    {
        get
        {
            int count = 0;
            if ( GetItemClover() != null )
            {
                count = GetItemClover().Count;
            }
            return count;
        }
    }

    int EarlyStarts
    {
        get
        {
            int count = 0;
            if ( GetItemEarlyStart() != null )
            {
                count = GetItemEarlyStart().Count;
            }
            return count;
        }
    }

    public override int GetShields()
    {
        // A finished mob mission reports an effectively unlimited shield count, and this is
        // checked before the consumables gate.
        if ( GameModeManager.GetMode() == GameMode.Mob && MonoBehaviorSingleton< MobMissionManager >.Instance.CurrentMobFinished )
            return 999;
        if ( !( GameModeManager.AllowConsumables() ) )
            return 0;
        return Shields;
    }

    public override void ConsumeShield()
    {
        if ( !( GameModeManager.AllowConsumables() ) )
            return;

        // This is the same id that GetItemShield looks up and AddShield adds to.
        MonoBehaviorSingletonCreate< Shop >.Instance.ConsumeItem( 200 );

        Debug.Log( Shields + "..................................." );
    }

    ItemInfo GetItemShield()
    {
        if ( shieldItem == null && MonoBehaviorSingletonCreate< Shop >.Instance != null )
        {
            shieldItem = MonoBehaviorSingletonCreate< Shop >.Instance.GetItem( 200 );
        }
        return shieldItem;
    }

    ItemInfo GetItemSafetySpring()
    {
        if ( safetySpringItem == null && MonoBehaviorSingletonCreate< Shop >.Instance != null )
        {
            safetySpringItem = MonoBehaviorSingletonCreate< Shop >.Instance.GetItem( 203 );
        }
        return safetySpringItem;
    }

    ItemInfo GetItemClover()
    {
        if ( cloverItem == null && MonoBehaviorSingletonCreate< Shop >.Instance != null )
        {
            cloverItem = MonoBehaviorSingletonCreate< Shop >.Instance.GetItem( 205 );
        }
        return cloverItem;
    }

    ItemInfo GetItemEarlyStart()
    {
        if ( earlyStartItem == null && MonoBehaviorSingletonCreate< Shop >.Instance != null )
        {
            earlyStartItem = MonoBehaviorSingletonCreate< Shop >.Instance.GetItem( 201 );
        }
        return earlyStartItem;
    }

    public override void AddShield()
    {
        if ( !( GameModeManager.AllowConsumables() ) )
            return;
        MonoBehaviorSingletonCreate< Shop >.Instance.AddItemToInventory( 200, 1, true );
    }

    public override int GetMaxLives()
    {
        // A positive MaxDeaths on the current mob overrides maxLives. Zero or less falls back to
        // maxLives.
        if ( GameModeManager.GetMode() == GameMode.Mob && MonoBehaviorSingleton< MobMissionManager >.Instance.CurrentMob.Requirements.MaxDeaths > 0 )
            return MonoBehaviorSingleton< MobMissionManager >.Instance.CurrentMob.Requirements.MaxDeaths;

        return maxLives;
    }

    public override int GetLives()
    {
        return lives;
    }

    public override void ConsumeLife()
    {
        // The value is clamped, so calls made at zero leave zero.
        lives--;
        if ( lives < 0 )
        {
            lives = 0;
        }
    }

    public override void AddLife()
    {
        lives++;
    }

    public override void AddLifeNextSession()
    {
        livesNextSession++;
    }

    public override int GetSafetySprings()
    {
        // Unlike shields, a finished mob mission reports no safety springs.
        if ( GameModeManager.GetMode() == GameMode.Mob && MonoBehaviorSingleton< MobMissionManager >.Instance.CurrentMobFinished )
            return 0;
        if ( !( GameModeManager.AllowConsumables() ) )
            return 0;
        return SafetySprings;
    }

    public override void ConsumeSafetySpring()
    {
        if ( !( GameModeManager.AllowConsumables() ) )
            return;
        MonoBehaviorSingletonCreate< Shop >.Instance.ConsumeItem( 203 );
    }

    public override int GetLuckyBreakClovers()
    {
        if ( !( GameModeManager.AllowConsumables() ) )
            return 0;
        return LuckyBreakClovers;
    }

    public override void ConsumeLuckyBreakClover()
    {
        if ( !( GameModeManager.AllowConsumables() ) )
            return;
        MonoBehaviorSingletonCreate< Shop >.Instance.ConsumeItem( 205 );
    }

    public override int GetEarlyStarts()
    {
        if ( !( GameModeManager.AllowConsumables() ) )
            return 0;
        return EarlyStarts;
    }

    public override void ConsumeEarlyStart()
    {
        if ( !( GameModeManager.AllowConsumables() ) )
            return;
        MonoBehaviorSingletonCreate< Shop >.Instance.ConsumeItem( 201 );
    }

    public override int GetResurrectCost()
    {
        MinResurrectCost = 2000;
        MaxResurrectCost = 10000;
        int cost = MinResurrectCost;
        for ( int i = 0; i < CharHelper.GetAvatarFlags().numberOfUsedResurrects; i++ )
        {
            cost += 2000;
            if ( cost >= MaxResurrectCost ) break;
        }
        if ( cost <= MinResurrectCost ) cost = MinResurrectCost;
        else if ( cost > MaxResurrectCost ) cost = MaxResurrectCost;

        // The returned cost is 3000 with no resurrects used, 6000 after one, and 10000 after two
        // or more.
        int uses = CharHelper.GetAvatarFlags().numberOfUsedResurrects;

        if ( uses == 0 )
        {
            cost = 3000;
        }
        else if ( uses == 1 )
        {
            cost = 6000;
        }
        else
        {
            cost = 10000;
        }

        // With no FirstResurrect key in PlayerPrefs the resurrect is free, whatever the count.
        // This method doesn't set that key.
        if ( !PlayerPrefs.HasKey( "FirstResurrect" ) )
        {
            cost = 0;
        }

        return cost;
    }

    public override void ConsumeResurrect()
    {
        // This charges the cost for the current resurrect count. It doesn't change
        // numberOfUsedResurrects itself.
        int resurrectCost = GetResurrectCost();
        PlayerAccount.GameData.PlayerHardCash -= resurrectCost;
    }

    public override void Reset()
    {
        // For example, maxLives 1 with two banked lives gives 3 lives. The bank is then emptied,
        // so the bonus applies only once.
        lives = GetMaxLives()+ livesNextSession;
        livesNextSession = 0;
    }

} // end of class
