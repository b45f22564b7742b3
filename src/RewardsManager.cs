/*
 * Supplies rewards for mystery boxes and level-ups and applies rewards to the player's game data.
 * Rewards come from two serialized arrays of Reward entries, and GetBonusReward generates rewards
 * past the configured levels. The AddRewardToInventory overloads that apply a reward go through
 * the RewardType one, which changes currency, items, a life or the difficulty selection and then
 * saves the game data. Reward.Name builds a display label either from the shop or from the
 * localization table that Initialize loads under Locale.
 */
using UnityEngine;

public class RewardsManager : MonoBehaviorSingleton<RewardsManager>
{
    /// <summary>
    /// Soft-currency amount given in place of already-owned shop items and on even levels past the
    /// configured list.
    /// </summary>
    private const int SKULLIES_REWARD = 1000;
    private const string SKULLIES_TEXT_ID = "Skullies";
    private const int SKULLIES_REWARD_AFTER_LEVEL_30 = 7000;

    /// <summary>
    /// None is -1 and Skullies is 0, and the remaining members follow in declaration order.
    /// </summary>
    public enum RewardType
    {
        None = -1,
        Skullies = 0,
        Bucks,
        ShopItem,
        ExtraLife,
        Shield,
        BonusCap,
        UnlockDiffLevel,
        NOT_USED_Resurrect,
        SafetySpring,
        Clover,
        Scarf,
        EarlyStart,
        Gems
    }

    [System.Serializable]
    public class Reward
    {
        public RewardType   Type;
        public string       Locale;
        public string       TextId;
        public int          ItemId;
        public int          Count;
        public Vector3      IconPos         = Vector3.zero;
        public Vector3      IconScale       = Vector3.one;
        public Quaternion   Rotation        = Quaternion.AngleAxis(15, Vector3.right);
        public DifficultyType Difficulty;

        public Reward()
        {
        }

        /// <summary>
        /// Count-only rewards get ItemId -1.
        /// </summary>
        public Reward(RewardType type, string locale, string textId, int count)
        {
            this.Type = type;
            this.TextId = textId;
            this.Locale = locale;
            this.ItemId = -1;
            this.Count = count;
        }

        public Reward(RewardType type, string locale, string textId, int itemId, int count)
        {
            this.Type = type;
            this.TextId = textId;
            this.Locale = locale;
            this.ItemId = itemId;
            this.Count = count;
        }

        /// <summary>
        /// Difficulty rewards carry no item or count, and Count 0 makes Name use the text without
        /// formatting.
        /// </summary>
        public Reward(RewardType type, string locale, string textId, DifficultyType diffType)
        {
            this.Type = type;
            this.TextId = textId;
            this.Locale = locale;
            this.ItemId = 0;
            this.Count = 0;
            this.Difficulty = diffType;
        }

        public string Name
        {
            get
            {
                string name = string.Empty;
                // Item-like types with no TextId take their name from the shop entry for ItemId.
                // Types with a TextId, and the currency types, use localized text.
                if ((Type == RewardType.Scarf
                    || Type == RewardType.Clover
                    || Type == RewardType.SafetySpring
                    || Type == RewardType.NOT_USED_Resurrect
                    || Type == RewardType.Shield
                    || Type == RewardType.EarlyStart
                    || Type == RewardType.ShopItem) && (TextId == null || TextId == string.Empty))
                {
                    ItemInfo item = Shop.Instance.GetItem(ItemId);

                    if (item != null)
                    {
                        name = item.Name;
                    }
                    else
                    {
                        name = "!ITEM_NOT_FOUND!";
                    }
                }
                else
                {
                    if (Count > 0)
                    {
                        // A positive Count is passed to string.Format as argument 0, for example
                        // the Skullies text with Count 1000.
                        name = string.Format(GUI3DLocalization.Instance.GetText(this.Locale, TextId, "!BAD_TEXT!"), Count);
                    }
                    else
                    {
                        name = GUI3DLocalization.Instance.GetText(this.Locale, TextId, "!BAD_TEXT!");
                    }
                }
                
                return name;
            }
        }
    }
    public Reward[]     MysteryBoxRewards;
    public Reward[]     LevelUpRewards;
    public string       Locale = "Rewards";

    public int          LifeItemId = 111;

    protected override void Initialize()
    {
        // Loads the table that Reward.Name and the generated Skullies rewards read through Locale.
        GUI3DLocalization.Instance.Load(this.Locale);
    }


    public Reward GetRandomMysteryBoxReward()
    {
        if (MysteryBoxRewards == null || MysteryBoxRewards.Length == 0)
        {
            return null;
        }

        // Uniform pick. Random.Range with int bounds excludes Length, so every entry is reachable.
        return GetMysteryBoxReward(UnityEngine.Random.Range(0, MysteryBoxRewards.Length));
    }

    public Reward GetMysteryBoxReward(int id)
    {
        // Ids out of range give null rather than an exception.
        if (id >= 0 && id < MysteryBoxRewards.Length)
        {
            Reward reward = MysteryBoxRewards[id];
            return reward;
        }
        
        return null;
    }

    public Reward GetBonusReward(int level)
    {        
        // level is 1-based: level 1 reads LevelUpRewards[0].
        if (LevelUpRewards != null && LevelUpRewards.Length > 0 && level >= 1 && level - 1 < LevelUpRewards.Length)
        {
            Reward rewardConfig = LevelUpRewards[level - 1];

            if (rewardConfig.Type == RewardType.ShopItem)
            {
                ItemInfo item = Shop.Instance.GetItem(rewardConfig.ItemId);
                if (item != null)
                {
                    // A configured shop item the player already owns or has upgraded is swapped
                    // for a new 1000 Skullies reward. The configured entry itself is left
                    // unchanged.
                    if (item.Purchased || item.Upgrades > 0)
                    {
                        rewardConfig = new RewardsManager.Reward(RewardsManager.RewardType.Skullies, this.Locale, SKULLIES_TEXT_ID, SKULLIES_REWARD);
                    }
                }
            }

            return rewardConfig;
        }
        else if (level % 2 == 0)
        {
            //level 2 and multiple of 2
            return new RewardsManager.Reward(RewardsManager.RewardType.Skullies, this.Locale, SKULLIES_TEXT_ID, SKULLIES_REWARD);
        }

        // Past the configured list, even levels (and level 0) get 1000 Skullies above, and odd
        // levels get one of four single-item rewards picked uniformly. For example, with 10
        // configured entries, level 12 yields Skullies and level 13 a random item.
        Reward reward = null;
        int rand = UnityEngine.Random.Range(0, 4);
        switch (rand)
        {
            case 0:
                // These rewards have a null TextId and Locale, so Name resolves them through the
                // shop by ItemId.
                reward = new RewardsManager.Reward(RewardsManager.RewardType.Clover, null, null, 205, 1);
                break;
            case 1:
                reward = new RewardsManager.Reward(RewardsManager.RewardType.Shield, null, null, 200, 1);
                break;
            case 2:
                reward = new RewardsManager.Reward(RewardsManager.RewardType.ShopItem, null, null, 201, 1);
                break;
            default:
                reward = new RewardsManager.Reward(RewardsManager.RewardType.SafetySpring, null, null, 203, 1);
                break;
        }
        return reward;
    }

    public static void AddRewardToInventory(Reward reward)
    {
        // Passes the reward's own Difficulty, which only the UnlockDiffLevel case uses.
        AddRewardToInventory(reward.Type, reward.Count, reward.ItemId, reward.Difficulty);
    }

    public static void AddRewardToInventory(VersusRewardData reward)
    {
        // Versus rewards carry no difficulty, so Easy is passed.
        AddRewardToInventory(reward.rewardType, reward.amount, reward.itemId, DifficultyType.Easy);
    }

    public static void AddRewardToInventory(FredMobRewardData mobRewardData)
    {
        AddRewardToInventory(mobRewardData.RewardType, mobRewardData.RewardItemId, mobRewardData.RewardItemCount);
    }
    
    public static void AddRewardToInventory(FredMobData mobData)
    {
        AddRewardToInventory(mobData.RewardType, mobData.RewardItemId, mobData.RewardItemCount);
    }

    /// <summary>
    /// The item id arrives as text, and -1 is used when it does not parse. Only the SHOP_ITEM and
    /// SCARF cases pass the parsed id on; the other cases use fixed ids in the main overload. A mob
    /// reward type without a case adds nothing and skips the save.
    /// </summary>
    public static void AddRewardToInventory(FredMobRewardType mobRewardType, string mobRewardItemId, int mobRewardItemCount)
    {
        int shopItemId;
        if (!int.TryParse(mobRewardItemId, out shopItemId))
        {
            shopItemId = -1;
        }

        switch (mobRewardType)
        {
            case FredMobRewardType.BUCKS:
            {
                AddRewardToInventory(RewardType.Bucks, mobRewardItemCount);
                break;
            }
            case FredMobRewardType.SKULLIES:
            {
                AddRewardToInventory(RewardType.Skullies, mobRewardItemCount);
                break;
            }
            case FredMobRewardType.SHOP_ITEM:
            {
                AddRewardToInventory(RewardType.ShopItem, mobRewardItemCount, shopItemId);
                break;
            }
            case FredMobRewardType.SHIELD:
            {
                AddRewardToInventory(RewardType.Shield, mobRewardItemCount);
                break;
            }
            case FredMobRewardType.SAFETY_SPRING:
            {
                AddRewardToInventory(RewardType.SafetySpring, mobRewardItemCount);
                break;
            }
            case FredMobRewardType.CLOVER:
            {
                AddRewardToInventory(RewardType.Clover, mobRewardItemCount);
                break;
            }
            case FredMobRewardType.SCARF:
            {
                AddRewardToInventory(RewardType.Scarf, mobRewardItemCount, shopItemId);
                break;
            }
            case FredMobRewardType.EARLY_START:
            {
                AddRewardToInventory(RewardType.EarlyStart, mobRewardItemCount);
                break;
            }
        }
    }

    /// <summary>
    /// Applies one reward and then saves the game data. The save also happens for types with no
    /// case here, such as None or Gems.
    /// </summary>
    public static void AddRewardToInventory(RewardType rewardType, int count, int shopItemId = -1, DifficultyType unlockedDifficulty = DifficultyType.Easy)
    {
        switch (rewardType)
        {
            case RewardType.BonusCap:
                {
                    // Sets the cap to count rather than adding to it.
                    GameDataBase<GameData>.Instance.SetBonusCap(count);
                }
                break;

            case RewardType.Bucks:
                {
                    GameDataBase<GameData>.Instance.PlayerHardCash += count;
                }
                break;

            case RewardType.ExtraLife:
                {
                    // Ignores count: exactly one life is queued for the next session.
                    CharHelper.GetAvatar().inventory.AddLifeNextSession();
                }
                break;

            case RewardType.Shield:
                {
                    // Shield, Clover, SafetySpring and EarlyStart each add count copies of a fixed
                    // shop id.
                    Shop.Instance.AddItemToInventory(200, count, true);
                }
                break;

            case RewardType.Clover:
                {
                    Shop.Instance.AddItemToInventory(205, count, true);
                }
                break;

            case RewardType.SafetySpring:
                {
                    Shop.Instance.AddItemToInventory(203, count, true);
                }
                break;

            case RewardType.EarlyStart:
                {
                    Shop.Instance.AddItemToInventory(201, count, true);
                }
                break;

            case RewardType.ShopItem:
            case RewardType.Scarf:
                {
                    // Adds the item once, since count is not used for these two types.
                    Shop.Instance.AddItemToInventory(shopItemId, true);

                    //check if item is still equipable and then equip it immediately, otherwise inventory won't display equip buttons
                    ItemInfo item = Shop.Instance.GetItem(shopItemId);
                    if (item != null && item.Equippable)
                    {
                        Shop.Instance.Equip(item);
                    }
                }
                break;

            case RewardType.Skullies:
                {
                    GameData.Instance.PlayerSoftCash += count;
                }
                break;

            case RewardType.UnlockDiffLevel:
                {
                    // Keeps the current location and switches its difficulty to the unlocked one.
                    LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, unlockedDifficulty);
                }
                break;
        }

        PlayerAccount.GameData.Save();
    }

    /// <summary>
    /// Returns the 1-based level whose configured reward has this ItemId, matching GetBonusReward's
    /// indexing, or -1 when no entry matches. The first match wins.
    /// </summary>
    public int GetLevelRewardsById(int itemId)
    {
        for (int i = 0; i < LevelUpRewards.Length; i++)
        {
            if (LevelUpRewards[i].ItemId == itemId)
            {
                return i + 1;
            }
        }
        return -1;
    }
}
