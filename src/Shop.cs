/*
 * Shop singleton that loads item definitions from resource paths and restores the equipped gear
 * and selected world, falling back to defaults. On top of ShopBase it adds game-specific rules for
 * availability and affordability, plus sound and mission hooks. Start sets up in-app purchasing
 * and listens for sync results. Init calls the base Initialize, and the OnInit override loads
 * config, adds the items, hooks PurchaseSuccessEvent and then restores equipment and selection, in
 * that order. The GetCurrent* accessors read the equippedItems slot dictionary; for the required
 * slots they equip and return the default item when the slot is empty, while hat and scarf simply
 * return null.
 */
using System;
using UnityEngine;


public class Shop : ShopBase<Shop>
{
    /// <summary>
    /// Item ids referenced by other code. SKIP_ID and SKIP_MISSION_EASY share the value 206, so
    /// both names refer to the same item.
    /// </summary>
    public const int SHIELD_ID = 200;
    public const int WARP_ID = 105;
    public const int SNOWBALL_FUEL_ID = 103;
    public const int JETPACK_FUEL_ID = 101;
    public const int SNOWMOBILE_FUEL_ID = 104;
    public const int MAGNET_ID = 106;
    public const int TREASURE_ID = 107;
    public const int LUCK_ID = 108;
    public const int STOMP_ID = 109;
    public const int EARLY_START_ID = 201;
    public const int SAFETY_SPRING_ID = 203;
    public const int CLOVER_ID = 205;
    public const int SKIP_ID = 206;
    public const int SKULLY_MULTIPLIER = 110;
    public const int SCORE_MULTIPLIER = 111;
    public const int DARK_TUNELS = 5001;

    public const int CUSTOM_SKULLIES_ID = 2500;

    // Bucks
    public const int CUSTOM_BUCKS_ID = 2501;

    public const int SKIP_MISSION_EASY = 206;
    public const int SKIP_MISSION_NORMAL = 207;
    public const int SKIP_MISSION_HARD = 208;
    public const int SKIP_MISSION_NIGHTMARE = 209;
    public const int SKIP_MISSION_THIS = 210;

    public const int GEMS_B1 = 2000;
    public const int GEMS_B2 = 2001;
    public const int GEMS_B3 = 2002;
    public const int GEMS_B4 = 2003;
    public const int GEMS_B5 = 2004;
    public const int GEMS_B6 = 2005;

    public const int SKULLIES_SK1 = 2008;
    public const int SKULLIES_SK2 = 2009;
    public const int SKULLIES_SK3 = 2010;
    public const int SKULLIES_SK4 = 2011;
    public const int SKULLIES_SK5 = 2012;

    private ConfigParams config;

    /// <summary>
    /// Passed to in-app purchase setup in Start; empty unless set in the inspector.
    /// </summary>
    public string PublicKeyAndroid = string.Empty;

    /// <summary>
    /// Default item ids used when no saved item exists for a slot; a DefaultHatId of -1 means there
    /// is no default hat.
    /// </summary>
    public int DefaultSnowballId = 4701;
    public int DefaultAvatarId = 1;
    public int DefaultSnowboardId = 4000;
    public int DefaultJetpackId = 4100;
    public int DefaultAirMountId = 4400;
    public int DefaultSnowmobileId = 4500;
    public int DefaultScarfId = 4300;
    public int DefaultHatId = -1;

    void Start()
    {
        InitSolnoLioInApp();
        // The sync listener is attached only if the sync manager exists when Start runs; a
        // successful sync triggers RefreshItems.
        if (MonoBehaviorSingleton<GD_SyncManager>.IsAvailable())
        {
            MonoBehaviorSingleton<GD_SyncManager>.Instance.SyncEvent += new GD_SyncManager.OnSyncEvent(OnSync);
        }
    }

    public void InitSolnoLioInApp()
    {
        InitSolnoLioInApp(PublicKeyAndroid);
    }

    #region Init
    public void Init()
    {
        Initialize();
    }

    protected override void OnInit()
    {
        config = ConfigParams.Instance;
        // Settings are loaded first; LoadCurrentEquipment later reads
        // ConfigParams.Instance.sessionsCount.
        config.LoadSettings();

        // All item lists are added before equipment and selection are restored, since those steps
        // look items up by id.
        AddItems<ItemInfo>("Shop/Def/charactertypes");
        AddItems<ItemInfo>("Shop/Def/geartypes");
        AddItems<GearInfo>("Shop/Def/hats");
        AddItems<GearInfo>("Shop/Def/airmounts");
        AddItems<GearInfo>("Shop/Def/jetpacks");
        AddItems<GearInfo>("Shop/Def/scarfs");
        AddItems<GearInfo>("Shop/Def/snowboards");
        AddItems<GearInfo>("Shop/Def/snowballs");
        AddItems<GearInfo>("Shop/Def/snowmobiles");
        AddItems<ItemInfo>("Shop/Def/upgrades");
        AddItems<ItemInfo>("Shop/Def/boosts");
        AddItems<ItemInfo>("Shop/Def/worlds");
        // MainMenuQuit.isDianxin decides which bucks and characters definition files are loaded;
        // every other list is the same for both branches.
        if (MainMenuQuit.isDianxin)
        {
            Debug.Log("电信数据");
            AddItems<MarketItemInfo>("Shop/Def/bucksdx");
            AddItems<AvatarInfo>("Shop/Def/charactersdx");
        }
        else
        {
            Debug.Log("移动数据");
            AddItems<MarketItemInfo>("Shop/Def/bucksyd");
            AddItems<AvatarInfo>("Shop/Def/charactersyd");
        }

        PurchaseSuccessEvent += OnPurchaseItem;

        LoadCurrentEquipment();
        LoadCurrentSelect();
    }
    #endregion

    #region Available Item
    protected override bool IsItemAvailable(ItemInfo item)
    {
        // The base rules are checked first; this override can only hide items, never make an
        // unavailable item available.
        if (!base.IsItemAvailable(item))
        {
            return false;
        }

        if (item is MarketItemInfo)
        {
            // A Twitter item stays hidden until at least Days whole days have passed since
            // LastTwitterDate, and also while the social API is unavailable. Example: with Days 1
            // and a last date of yesterday, diffDays is 1, which is not below 1, so the item is
            // available; on the same day diffDays is 0 and it is hidden.
            if (((MarketItemInfo)item).Tag == "Twitter")
            {
                int diffDays = (System.DateTime.Now.Date - PlayerAccount.GameData.LastTwitterDate).Days;
                if (diffDays < ((MarketItemInfo)item).Days || !SolnoLioSocial.Instance.IsSocialApiAvailable())
                {
                    return false;
                }
            }
            else if (((MarketItemInfo)item).Tag == "Facebook")
            {
                // Market items tagged Facebook are never available through this check.
                return false;
            }
        }

        return true;
    }

    public bool CanPurchaseItem(int id)
    {
        ItemInfo it = GetItem(id);
        if (it != null)
        {
            return CanPurchaseItem(it);
        }
        else
        {
            return false;
        }
    }

    public bool CanPurchaseItem(ItemInfo item)
    {
        // The price comes from GetItemPrice and is compared with hard or soft cash depending on
        // item.HardCash. Equality counts as affordable: a price of 100 with 100 cash returns true.
        int price = GetItemPrice(item);
        if (item.HardCash)
        {
            return PlayerAccount.GameData.PlayerHardCash >= price;
        }
        else
        {
            return PlayerAccount.GameData.PlayerSoftCash >= price;
        }
    }
    #endregion

    #region Equipment
    /// <summary>
    /// For each slot, the saved item is equipped if there is one; otherwise the default id is
    /// looked up and equipped if it exists.
    /// </summary>
    private void LoadCurrentEquipment()
    {
        ItemInfo it = LoadCurrentEquip("Snowball");
        if (it != null)
        {
            Equip(it);
        }
        else
        {
            it = GetItem(DefaultSnowballId);
            if (it != null)
            {
                Equip(it);
            }
        }

        it = LoadCurrentEquip("Character");
        if (it != null)
        {
            Equip(it);
        }
        else
        {
            it = GetItem(DefaultAvatarId);
            if (it != null)
            {
                Equip(it);
            }
        }

        it = LoadCurrentEquip("Snowboard");
        if (it != null)
        {
            Equip(it);
        }
        else
        {
            it = GetItem(DefaultSnowboardId);
            if (it != null)
            {
                Equip(it);
            }
        }

        // Hat and Scarf differ from the other slots. Their default is applied only while
        // sessionsCount is at most 1 and the default id is not -1, so from the second session on,
        // a slot with nothing saved stays empty.
        it = LoadCurrentEquip("Hat");
        if (it != null)
        {
            Equip(it);
        }
        else if (ConfigParams.Instance.sessionsCount <= 1 && DefaultHatId != -1)                                //per la prima volta
        {                                                                                                       //ma se ho giá una sessione ho tolto l'item e non lo devo piú rimettere. Lo stesso per il resto
            it = GetItem(DefaultHatId);
            if (it != null)
            {
                Equip(it);
            }
        }

        it = LoadCurrentEquip("Scarf");
        if (it != null)
        {
            Equip(it);
        }
        else if (ConfigParams.Instance.sessionsCount <= 1 && DefaultScarfId != -1)
        {
            it = GetItem(DefaultScarfId);
            if (it != null)
            {
                Equip(it);
            }
        }

        it = LoadCurrentEquip("Jetpack");
        if (it != null)
        {
            Equip(it);
        }
        else
        {
            it = GetItem(DefaultJetpackId);
            if (it != null)
            {
                Equip(it);
            }
        }

        it = LoadCurrentEquip("AirMount");
        if (it != null)
        {
            Equip(it);
        }
        else
        {
            it = GetItem(DefaultAirMountId);
            if (it != null)
            {
                Equip(it);
            }
        }

        it = LoadCurrentEquip("Snowmobile");
        if (it != null)
        {
            Equip(it);
        }
        else
        {
            it = GetItem(DefaultSnowmobileId);
            if (it != null)
            {
                Equip(it);
            }
        }
    }

    /// <summary>
    /// Optional slot: returns null when nothing is equipped, without falling back to a default.
    /// </summary>
    public GearInfo GetCurrentHat()
    {
        if (equippedItems.ContainsKey("Hat"))
        {
            return (GearInfo)equippedItems["Hat"];
        }
        return null;
    }

    /// <summary>
    /// If the slot is empty, the default snowboard is equipped as a side effect, so later calls
    /// find it in the dictionary. The equipped item must be a GearInfo, or the cast throws.
    /// </summary>
    public GearInfo GetCurrentSnowboard()
    {
        if (equippedItems.ContainsKey("Snowboard"))
        {
            return (GearInfo)equippedItems["Snowboard"];
        }
        // Should never get here, but just in case
        ItemInfo defaultSnowboard = GetItem(DefaultSnowboardId);
        if (defaultSnowboard != null)
        {
            Equip(defaultSnowboard);
            return (GearInfo)defaultSnowboard;
        }

        return null;
    }

    /// <summary>
    /// The stored character and the DefaultAvatarId item must be AvatarInfo instances, or the cast
    /// throws InvalidCastException.
    /// </summary>
    public AvatarInfo GetCurrentCharacter()
    {
        if (equippedItems.ContainsKey("Character"))
        {
            return (AvatarInfo)equippedItems["Character"];
        }

        // Should never get here, but just in case
        ItemInfo defaultCharacter = GetItem(DefaultAvatarId);
        if (defaultCharacter != null)
        {

            Equip(defaultCharacter);
            return (AvatarInfo)defaultCharacter;
        }

        return null;
    }

    public GearInfo GetCurrentScarf()
    {
        if (equippedItems.ContainsKey("Scarf"))
        {
            return (GearInfo)equippedItems["Scarf"];
        }
        return null;
    }

    public GearInfo GetCurrentJetpack()
    {
        if (equippedItems.ContainsKey("Jetpack"))
        {
            return (GearInfo)equippedItems["Jetpack"];
        }

        // Should never get here, but just in case
        ItemInfo defaultJetpack = GetItem(DefaultJetpackId);
        if (defaultJetpack != null)
        {
            Equip(defaultJetpack);
            return (GearInfo)defaultJetpack;
        }

        return null;
    }

    public GearInfo GetCurrentAirMount()
    {
        if (equippedItems.ContainsKey("AirMount"))
        {
            return (GearInfo)equippedItems["AirMount"];
        }

        // Should never get here, but just in case
        ItemInfo defaultAirMount = GetItem(DefaultAirMountId);
        if (defaultAirMount != null)
        {
            Equip(defaultAirMount);
            return (GearInfo)defaultAirMount;
        }

        return null;
    }

    public GearInfo GetCurrentSnowmobile()
    {
        if (equippedItems.ContainsKey("Snowmobile"))
        {
            return (GearInfo)equippedItems["Snowmobile"];
        }

        // Should never get here, but just in case
        ItemInfo defaultSnowmobile = GetItem(DefaultSnowmobileId);
        if (defaultSnowmobile != null)
        {
            Equip(defaultSnowmobile);
            return (GearInfo)defaultSnowmobile;
        }

        return null;
    }

    public GearInfo GetCurrentSnowball()
    {
        if (equippedItems.ContainsKey("Snowball"))
        {
            return (GearInfo)equippedItems["Snowball"];
        }

        // Should never get here, but just in case
        ItemInfo defaultSnowball = GetItem(DefaultSnowballId);
        if (defaultSnowball != null)
        {
            Equip(defaultSnowball);
            return (GearInfo)defaultSnowball;
        }

        return null;
    }

    public void SelectCharacter(int id)
    {
        ItemInfo it = GetItem(id);
        if (it != null)
        {
            SelectCharacter(it);
        }
    }

    /// <summary>
    /// Selecting a character simply equips it into its slot.
    /// </summary>
    public void SelectCharacter(ItemInfo item)
    {
        Equip(item);
    }
    #endregion

    #region Selection
    /// <summary>
    /// Restores the saved world or falls back to item id 5000; the world uses the selection
    /// dictionary, not equipment.
    /// </summary>
    private void LoadCurrentSelect()
    {
        ItemInfo it = LoadCurrentSelect("World");
        if (it != null)
        {
            Select(it);
        }
        else
        {
            it = GetItem(5000);
            if (it != null)
            {
                Select(it);
            }
        }
    }

    /// <summary>
    /// Like the equipment getters, an empty selection makes this select the fallback world as a
    /// side effect.
    /// </summary>
    public ItemInfo GetCurrentWorld()
    {
        if (selectedItems.ContainsKey("World"))
        {
            return selectedItems["World"];
        }

        ItemInfo defaultWorld = GetItem(5000);
        if (defaultWorld != null)
        {
            Select(defaultWorld);
            return defaultWorld;
        }

        return null;
    }
    #endregion

    /// <summary>
    /// The in-game purchase sound takes precedence when both sound lists are active. The sound
    /// plays even when isPurchase is false, but the mission event is dispatched only for real
    /// purchases.
    /// </summary>
    private void OnPurchaseItem(ItemInfo item, bool isPurchase)
    {
        if (MonoBehaviorSingleton<SoundManager>.Instance != null)
        {
            if (MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListInGame"))
            {
                MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_PURCHASE);
            }
            else if (MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListMenu"))
            {
                MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdMenu>(SndIdMenu.SND_MENU_PURCHASE);
            }
        }

        if (isPurchase)
        {
            MissionEventFactory.DispatchShopItemEvent("shopitembought", item);
        }
    }

    /// <summary>
    /// Consumption is reported to missions under its own event name, separate from purchases.
    /// </summary>
    protected override void OnConsumeItem(ItemInfo item)
    {
        MissionEventFactory.DispatchShopItemEvent("shopitemconsumed", item);
    }

    /// <summary>
    /// Maps a store product id to the inventory item id it grants; product ids that are not listed
    /// fall through without effect.
    /// </summary>
    protected override void OnTransaction(string itemId, string receipt, int quantity)
    {
        switch (itemId)
        {
            case "com.telvenia.fallingfred.emotikadiva":
                AddItemToInventory(4, true);
                break;

            case "com.telvenia.fallingfred.mgandalfi":
                AddItemToInventory(5, true);
                break;

            case "com.telvenia.fallingfred.martincastor":
                AddItemToInventory(6, true);
                break;

            case "com.telvenia.fallingfred.ogama":
                AddItemToInventory(2, true);
                break;

            case "com.telvenia.fallingfred.outrageousb":
                AddItemToInventory(7, true);
                break;
        }
    }

    /// <summary>
    /// A failed sync leaves the items as they are.
    /// </summary>
    private void OnSync(bool result)
    {
        if (result)
        {
            RefreshItems();
        }
    }
}
