/*
 * A generic singleton store that loads item definitions, indexes them by id, tag and type, and
 * tracks purchase, equip and select state, saving that state through GameDataBase<GameData> and
 * PlayerPrefs. A subclass supplies the catalog in OnInit, which runs between BeginAddItems and
 * EndAddItems on the first Initialize and again on Reset. Purchase chooses one of three routes:
 * market items go out through MM.Buy or an OpenURL countdown; SDK items confirm at once; all other
 * items are paid from soft or hard cash. Results come back through ConfirmPurchase or
 * onValidateReceiptPurchaseRes, and listeners are called in the order they registered.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.beloid.plugins.Market;
using LitJson;

/// <summary>
/// T is the concrete subclass, so the singleton base hands out one shared instance of that type,
/// and its Initialize override below builds the catalog.
/// </summary>
public abstract class ShopBase<T> : MonoBehaviorSingletonCreate<T> where T : MonoBehaviorSingletonCreate<T>
{
	public bool DebugMode = false;
	/// <summary>
	/// Receipt validation failures are counted in receiptValidateTryNumber; the first and second
	/// failures schedule a retry, and the third reports an error.
	/// </summary>
	private const int RECEIPT_VALIDATION_MAX_NUMBER = 3;
	/// <summary>
	/// Delay in seconds before PurchaseRetry runs, passed to MonoBehaviour.Invoke.
	/// </summary>
	private const float RECEIPT_VALIDATION_RETRY_TIME = 0.5f;
	private const float TimeBetweenConnectionCheck = 10.0f;
	/// <summary>
	/// Listener lists allow duplicates, so a callback added twice runs twice per event and needs
	/// two removals.
	/// </summary>
	private List<OnRefreshItems> refreshItemsEvent = new List<OnRefreshItems>();
	private List<OnEquip> equipEvent = new List<OnEquip>();
	private List<OnUnequip> unequipEvent = new List<OnUnequip>();
	private List<OnSelect> selectEvent = new List<OnSelect>();
	private List<OnSelect> unselectEvent = new List<OnSelect>();
	/// <summary>
	/// The market item from the most recent Purchase call; ConfirmPurchase, Update and the OpenURL
	/// flow read it after the call returns.
	/// </summary>
	private MarketItemInfo marketItem;
	/// <summary>
	/// The arguments of the last PurchaseRes call are kept so that PurchaseRetry can repeat it with
	/// no parameters when Invoke calls it.
	/// </summary>
	private string lastProductId;
	private int receiptValidateTryNumber;
	private string lastReceipt;
	private int lastQuantity;
	
	private List<ItemInfo> items = new List<ItemInfo>();
	/// <summary>
	/// Primary index. Ids are unique: AddItems keeps the first item with a given id and logs any
	/// later one.
	/// </summary>
	private Dictionary<int, ItemInfo> itemsById = new Dictionary<int, ItemInfo>();
	/// <summary>
	/// Tag and type lookups hold lists of the same item objects as items and itemsById, so a flag
	/// set through one view shows in every view.
	/// </summary>
	private Dictionary<string, List<ItemInfo>> itemsByType = new Dictionary<string, List<ItemInfo>>();
	private Dictionary<string, List<ItemInfo>> itemsByTag = new Dictionary<string, List<ItemInfo>>();
	/// <summary>
	/// Keyed by MarketId and filled only for Skullies and Bucks market items in EndAddItems;
	/// OnProductInfo requires each product id to be a key here.
	/// </summary>
	private Dictionary<string, MarketItemInfo> marketItemsById = new Dictionary<string, MarketItemInfo>();
	/// <summary>
	/// One entry per EquipType slot; Equip replaces the entry and Unequip removes it.
	/// </summary>
	protected Dictionary<string, ItemInfo> equippedItems = new Dictionary<string, ItemInfo>();
	protected Dictionary<string, ItemInfo> selectedItems = new Dictionary<string, ItemInfo>();
	private PurchaseEvent purchaseEvent = new PurchaseEvent();
	private ConsumeEvent consumeEvent = new ConsumeEvent();
	public int SoftCashPerOneHardCash = 500;
	
	/// <summary>
	/// Callback for the one pending purchase. Each Purchase(id, callback) overwrites it, and it is
	/// cleared once a final result has been reported.
	/// </summary>
	private OnPurchase onPurchase;
	protected bool initialized = false;
	/// <summary>
	/// When true, Update counts timer down from TotalTimer (3 seconds) and then credits the OpenURL
	/// item held in marketItem.
	/// </summary>
	private bool purchasingOpenURL = false;
	private float timer;
	private float TotalTimer = 3.0f;
	public event OnPurchaseEvent PurchaseSuccessEvent;
	public event OnPurchaseEvent PurchaseFailedEvent;
	public event OnRefreshItems PurchaseRefresh;
	
	/// <summary>
	/// skillItem is the last equipped item and skilledItem the last unequipped one;
	/// GetSkillItem(true) returns the latter.
	/// </summary>
	private ItemInfo skillItem;
	private ItemInfo skilledItem;
	/// <summary>
	/// Set by ChangeSlillNumber to 0 to 3 for a skill being added and to -1 when one is removed; -1
	/// means no skill.
	/// </summary>
	private int skillId = -1;
	
	private string isSuccess;
	private MarketItemInfo _marketItemPre;
	/// <summary>
	/// The billing code of the pending purchase. ConfirmPurchase matches it against the list of
	/// pack codes and clears it after a success.
	/// </summary>
	private string IDData ;
	
	public enum PurchaseResult
	{
		Ok,
		Error,
		Cancel,
	}
	
	/// <summary>
	/// Slot listeners get the item itself; OnUnequip's equipNext is true when Equip is replacing
	/// the item with another in the same slot.
	/// </summary>
	public delegate void OnEquip(ItemInfo item);
	public delegate void OnPurchase(PurchaseResult res, string error);
	public delegate void OnPurchaseEvent(ItemInfo item, bool isPurchase);
	public delegate void OnRefreshItems();
	public delegate void OnSelect(ItemInfo item);
	public delegate void OnUnequip(ItemInfo item, bool equipNext);
	
	/// <summary>
	/// No duplicate check is made; see the note on the listener lists.
	/// </summary>
	public void AddRefreshEventListener(OnRefreshItems callback) {
		this.refreshItemsEvent.Add(callback);
	}
	
	public void AddEquipEventListener(OnEquip callback) {
		this.equipEvent.Add(callback);
	}
	
	public void AddUnequipEventListener(OnUnequip callback) {
		this.unequipEvent.Add(callback);
	}
	
	public void AddSelectEventListener(OnSelect callback) {
		this.selectEvent.Add(callback);
	}
	
	public void AddUnselectEventListener(OnSelect callback) {
		this.unselectEvent.Add(callback);
	}
	
	/// <summary>
	/// Listeners run in registration order. A callback that adds or removes a refresh listener
	/// while this runs changes the list during foreach, which List&lt;T&gt; rejects with
	/// InvalidOperationException; the other four dispatchers behave the same way.
	/// </summary>
	private void RefreshEventCallback() {
		foreach (OnRefreshItems callback in this.refreshItemsEvent) {
			callback();
		}
	}
	
	private void EquipEventCallback(ItemInfo item) {
		foreach (OnEquip callback in this.equipEvent) {
			callback(item);
		}
	}
	
	private void UnequipEventCallback(ItemInfo item, bool equipNext) {
		foreach (OnUnequip callback in this.unequipEvent) {
			callback(item, equipNext);
		}
	}
	
	private void SelectEventCallback(ItemInfo item) {
		foreach (OnSelect callback in this.selectEvent) {
			callback(item);
		}
	}
	
	private void UnselectEventCallback(ItemInfo item) {
		foreach (OnSelect callback in this.unselectEvent) {
			callback(item);
		}
	}
	
	/// <summary>
	/// Only the first matching registration is removed.
	/// </summary>
	public void RemoveRefreshEventListener(OnRefreshItems callback) {
		if (this.refreshItemsEvent.Contains(callback)) {
			this.refreshItemsEvent.Remove(callback);
		}
	}
	
	public void RemoveEquipEventListener(OnEquip callback) {
		if (this.equipEvent.Contains(callback)) {
			this.equipEvent.Remove(callback);
		}
	}
	
	public void RemoveUnequipEventListener(OnUnequip callback) {
		if (this.unequipEvent.Contains(callback)) {
			this.unequipEvent.Remove(callback);
		}
	}
	
	public void RemoveSelectEventListener(OnSelect callback) {
		if (this.selectEvent.Contains(callback)) {
			this.selectEvent.Remove(callback);
		}
	}
	
	public void RemoveUnselectEventListener(OnSelect callback) {
		if (this.unselectEvent.Contains(callback)) {
			this.unselectEvent.Remove(callback);
		}
	}
	
	public void ClearListeners() {
		this.refreshItemsEvent.Clear();
		this.equipEvent.Clear();
		this.unequipEvent.Clear();
		this.selectEvent.Clear();
		this.unselectEvent.Clear();
	}
	
	/// <summary>
	/// DontDestroyOnLoad keeps the shop and its catalog alive across scene loads, so Init runs only
	/// once unless Reset forces it.
	/// </summary>
	protected override void Initialize() {
		base.Initialize();
		// 不管换没换场景。都不销毁
		DontDestroyOnLoad(this);
		this.Init();
	}

	/// <summary>
	/// The order matters: BeginAddItems empties the list and the tag and type indexes, OnInit adds
	/// the catalog, and EndAddItems needs the full list to set market prices and purchased flags.
	/// The finished list is then written to a file.
	/// </summary>
	private void Init(bool force = false) {
		if (!this.initialized || force) {
			this.BeginAddItems();
			this.OnInit();
			this.EndAddItems();
			FileOperation.WriteToFile(this.items);
			this.initialized = true;
		}
	}
	
	
	
	protected abstract void OnInit();
	
	private void BeginAddItems() {
		this.items.Clear();
		this.itemsByTag.Clear();
		this.itemsByType.Clear();
	}
	
	/// <summary>
	/// ItemsLoader reads an array of TT from the named file, and every entry then goes through the
	/// same duplicate and platform filters as the private overload.
	/// </summary>
	public void AddItems<TT>(string file) where TT : ItemInfo {
		TT[] itemsArray = ItemsLoader.Load<TT>(file);
		this.AddItems(itemsArray);
	}
	
	/// <summary>
	/// Registers Skullies and Bucks market items by MarketId and, on iOS, restores their cached
	/// local price. It also sets Purchased on items that IsItemPurchased accepts.
	/// </summary>
	private void EndAddItems() {
		string marketIds = string.Empty;
		foreach (var item in this.items) {
			if (item is MarketItemInfo && ((MarketItemInfo)item).Market)
			{
				MarketItemInfo mi = (MarketItemInfo)item;
				if(mi.Tag=="Skullies"||mi.Tag=="Bucks"){
					this.marketItemsById[mi.MarketId] = mi;
					// The first id is added without a separator, so two ids "a" and "b" give "a,
					// b".
					if (marketIds == string.Empty) {
						marketIds = mi.AndroidMarketId;
					}
					else {
						marketIds += ", " + mi.AndroidMarketId;
					}
					if (Application.platform == RuntimePlatform.IPhonePlayer) {
						// Reads the symbol and price that OnProductInfo stored; before any product
						// info has arrived this shows "..." followed by an empty price.
						mi.LocalCurrencyPrice = PlayerPrefs.GetString(mi.MarketId + "CurrencySymbol", "...") + PlayerPrefs.GetString(mi.MarketId + "Price", string.Empty);
					}
				}
			}
			// A free non-market item passes IsItemPurchased only by its zero price, so it is
			// flagged here only when GameData records it; a priced item passes only by being
			// recorded and fully upgraded, so it is always flagged.
			if (this.IsItemPurchased(item)) {
				if (item.OrigPrice != 0 || (GameDataBase<GameData>.Instance != null && GameDataBase<GameData>.Instance.IsItemPurchased(item.Id))) {
					item.Purchased = true;
				}
			}
		}
	}
	
	protected override void Destroy() {
		base.Destroy();
	}
	
	public void Refresh() {
		this.RefreshEventCallback();
	}
	
	/// <summary>
	/// Reloads purchased flags, counts and upgrade levels from GameData, then notifies refresh
	/// listeners. Counts and upgrades keep their old values when no GameData instance exists.
	/// </summary>
	public void RefreshItems() {
		float percent = 1f;
		if (GameDataBase<GameData>.Instance != null) {
			percent = GameDataBase<GameData>.Instance.Percent;
		}
		percent = Mathf.Clamp(percent, 0.75f, 5f);

		for (int i = 0; i < this.items.Count; i++) {
			ItemInfo item = this.items[i];
			if (this.IsItemPurchased(item)) {
				// This widens the EndAddItems rule to free enabled items. For example, a free
				// enabled item becomes purchased, while a free disabled item not recorded in
				// GameData is reset to not purchased.
				if ((item.OrigPrice == 0 && item.Enabled) || (item.OrigPrice != 0 || (GameDataBase<GameData>.Instance != null && GameDataBase<GameData>.Instance.IsItemPurchased(item.Id)))) {
					item.Purchased = true;
				}
				else {
					item.Purchased = false;
				}
			}
			else {
				item.Purchased = false;
			}
			if (GameDataBase<GameData>.Instance != null) {
				item.Count = GameDataBase<GameData>.Instance.GetItemCount(item.Id);
				item.Upgrades = GameDataBase<GameData>.Instance.GetItemUpgrades(item.Id);
			}
		}
		this.RefreshEventCallback();
	}
	
	public void Reset() {
		this.Init(true);
	}

	/// <summary>
	/// Each new item is added to the list and to all three indexes in one step. Items refused by
	/// IsItemAvailable are skipped silently, and duplicate ids are skipped with an error log.
	/// </summary>
	private void AddItems(ItemInfo[] itemsArray) {
		for (int i = 0; i < itemsArray.Length; i++) {
			ItemInfo item = itemsArray[i];
			if (this.itemsById.ContainsKey(item.Id)) {
				Debug.LogError("[Shop] Duplicated id: " + item.Id + " - Type: " + item.Type + " - Tag: " + item.Tag + " - Name: " + item.Name);
			}
			else {
				if (!this.IsItemAvailable(item)) {
					continue;
				}
				if (GameDataBase<GameData>.Instance != null) {
					item.Upgrades = GameDataBase<GameData>.Instance.GetItemUpgrades(item.Id);
					item.Count = GameDataBase<GameData>.Instance.GetItemCount(item.Id);
				}
				this.items.Add(item);
				this.itemsById[item.Id] = item;
				if (!this.itemsByTag.ContainsKey(item.Tag)) {
					this.itemsByTag[item.Tag] = new List<ItemInfo>();
				}
				this.itemsByTag[item.Tag].Add(item);
				if (!this.itemsByType.ContainsKey(item.Type)) {
					this.itemsByType[item.Type] = new List<ItemInfo>();
				}
				this.itemsByType[item.Type].Add(item);
			}
		}
	}
	
	public void InitSolnoLioInApp(string key) {
		SolnoLioInApp.Instance.Init(key);
	}
	
	/// <summary>
	/// Caches each product's currency symbol and price under "&lt;id&gt;CurrencySymbol" and
	/// "&lt;id&gt;Price", which EndAddItems reads back on iOS at the next start. Every product id
	/// must be present in marketItemsById, because the indexer throws otherwise.
	/// </summary>
	private void OnProductInfo(List<SolnoLioProductInfo> products) {
		Debug.Log("Product data received...");
		if (products != null) {
			foreach (var product in products) {
				PlayerPrefsWrapper.SetString(product.Id + "CurrencySymbol", product.CurrencySymbol);
				PlayerPrefsWrapper.SetString(product.Id + "Price", product.Price);
				this.marketItemsById[product.Id].LocalCurrencyPrice = product.CurrencySymbol + product.Price;
			}
		}
		this.RefreshEventCallback();
	}
	
	private void OnRequestProductError(string error) {
		Debug.Log(error);
	}
	
	private void OnApplicationQuit() {
		SolnoLioInApp.Instance.Shutdown();
	}
	
	/// <summary>
	/// Market items with Market set always pass, because money for them is collected outside the
	/// game's currencies. An id that is not in itemsById throws KeyNotFoundException. With no
	/// GameData instance the result is false.
	/// </summary>
	public bool CheckMoney(int id) {
		ItemInfo info = this.itemsById[id];
		if (info is MarketItemInfo && ((MarketItemInfo)info).Market) {
			return true;
		}
		int price = this.GetItemPrice(info);
		
		if (GameDataBase<GameData>.Instance != null) {
			// Any MarketItemInfo that reaches this point is checked against hard cash, even when
			// its HardCash flag is false.
			if (info.HardCash || info is MarketItemInfo) {
				if (price <= GameDataBase<GameData>.Instance.PlayerHardCash) {
					return true;
				}
			} 
			else
			{
				if (price <= GameDataBase<GameData>.Instance.PlayerSoftCash) {
					return true;
				}
			}
		}
		return false;
	}

	public bool CheckToBuySoftCashWithHardCash(int ammountSoftCash) {
		int price = this.SoftCashPriceInHardCash(ammountSoftCash);
		// Needs a live GameData instance, because there is no null check here.
		if (price <= GameDataBase<GameData>.Instance.PlayerHardCash) {
			return true;
		}
		return false;
	}

	public int SoftCashPriceInHardCash(int ammountSoftCash) {
		// Rounds up in whole hard-cash units. At 500 soft per hard, 1200 soft gives 2.4, which
		// becomes 3, and 0 soft gives 0, which is raised to the minimum of 1.
		int price = (int)System.Math.Ceiling((float)ammountSoftCash / this.SoftCashPerOneHardCash);
		if (price == 0) price = 1;
		return price;
	}
	
	/// <summary>
	/// The first rule takes a non-consumable at or above its upgrade cap that GameData records; an
	/// item with Upgradeable 0 passes at once if recorded. The second rule takes any non-market
	/// item whose original price is 0.
	/// </summary>
	private bool IsItemPurchased(ItemInfo item) {
		if (item.Upgrades >= item.Upgradeable && !item.Consumable && GameDataBase<GameData>.Instance != null && GameDataBase<GameData>.Instance.IsItemPurchased(item.Id)) {
			return true;
		}
		if (!(item is MarketItemInfo) && item.OrigPrice == 0) {
			return true;
		}
		return false;
	}

	public int GetItemPrice(int id) {
		// The dictionary indexer throws for an unknown id, so the null check only catches an id
		// that was stored with a null value.
		ItemInfo item = this.itemsById[id];
		if (item != null) {
			return this.GetItemPrice(item);
		}
		return 0;
	}

	/// <summary>
	/// The current sale applies when it has not expired and its itemId is -1 (every item) or equals
	/// this item's id. For example, discount 20 gives a factor of 0.8, so a price of 99 becomes
	/// 79.2 and is truncated to 79.
	/// </summary>
	public int GetItemPrice(ItemInfo item) {
		float discount = 1f;
		DailyOfferInfo sale = MonoBehaviorSingletonCreate<SalesManager>.Instance.CurrentSale;
		if (sale != null && !sale.HasExpired()) {
			if (sale.itemId == -1 || item.Id == sale.itemId) {
				discount = (100f-sale.discount)/100f;
			}
		}


		if (item != null) {
			float f = item.GetPrice() * discount;
			return (int)f;
		}
		return 0;
	}
	
	/// <summary>
	/// Returns a new array, so callers can't change the internal list, though the items are the
	/// shared objects.
	/// </summary>
	public ItemInfo[] GetItems() {
		return this.items.ToArray();
	}

	/// <summary>
	/// Returns null rather than an empty array for an unknown type; GetItemsByTag does the same for
	/// tags.
	/// </summary>
	public ItemInfo[] GetItemsByType(string type) {
		if (!this.itemsByType.ContainsKey(type)) {
			return null;
		}
		return this.itemsByType[type].ToArray();
	}
	
	public ItemInfo[] GetItemsByTag(string tag) {
		if (!this.itemsByTag.ContainsKey(tag)) {
			return null;
		}
		return this.itemsByTag[tag].ToArray();
	}
	
	/// <summary>
	/// Reads the cached Purchased flag, which only changes through EndAddItems, RefreshItems and
	/// the purchase paths; an unknown id returns false.
	/// </summary>
	public bool HasPurchasedItem(int id) {
		if (!this.itemsById.ContainsKey(id)) {
			return false;
		}
		return this.itemsById[id].Purchased;
	}
	
	public ItemInfo GetItem(int id) {
		ItemInfo item;
		if (!this.itemsById.TryGetValue(id, out item)) {
			item = null;
		}
		return item;
	}
	
	public int GetSkillId() {
		if (skillId < 0) {
			return -1;
		}
		return skillId;
	}
	
	/// <summary>
	/// isPre selects the item most recently unequipped; otherwise the item most recently equipped
	/// is returned.
	/// </summary>
	public ItemInfo GetSkillItem(bool isPre) {
		if (isPre) {
			return skilledItem;
		}
		return skillItem;
	}
	
	public int GetItemUpgrades(int id) {
		ItemInfo info = this.GetItem(id);
		if (info != null) {
			return info.Upgrades;
		}
		return 0;
	}
	
	/// <summary>
	/// The upgrade level picks the value: level 0 reads UpgradeVal, level 2 reads UpgradeVal3,
	/// level 4 reads UpgradeVal5. Any level outside 0 to 4, or an unknown id, returns defaultValue.
	/// </summary>
	public float  GetItemUpgradeVal(int id, float defaultValue = 0f) {
		float value = defaultValue;
		ItemInfo info = this.GetItem(id);
		if (info != null) {
			switch (info.Upgrades) {
			case 0:
				value = info.UpgradeVal;
				break;
			case 1:
				value = info.UpgradeVal2;
				break;
			case 2:
				value = info.UpgradeVal3;
				break;
			case 3:
				value = info.UpgradeVal4;
				break;
			case 4:
				value = info.UpgradeVal5;
				break;
			}
		}
		return value;
	}
	
	/// <summary>
	/// A null or empty tag or type matches any value, so passing both empty asks whether any
	/// enabled item can still be upgraded.
	/// </summary>
	public bool IsAnyUpgradeAvailable(string tag, string type) {
		foreach (ItemInfo item in this.items) {
			if (item.Enabled && item.Upgradeable > 0 && item.Upgrades < item.Upgradeable) {
				if (string.IsNullOrEmpty(tag) || item.Tag == tag) {
					if (string.IsNullOrEmpty(type) || item.Type == type) {
						return true;
					}

				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// GameData decrements the stored count and returns the new value, which replaces the cached
	/// Count. Listeners are notified before the OnConsumeItem hook runs. The id must be known and
	/// GameData must exist.
	/// </summary>
	public void ConsumeItem(int id) {
		if(id==203){
			Debug.Log("消耗天使救援++++++++++++++++++");
		}
		ItemInfo item = this.itemsById[id];
		item.Count = GameDataBase<GameData>.Instance.ConsumeItem(item.Id);
		this.purchaseEvent.Item = item;
		GameEventDispatcher.Dispatch(this, this.consumeEvent);
		this.RefreshEventCallback();
		this.OnConsumeItem(item);
	}
	
	public bool AddItemToInventory(int id, bool inventoryEvent = true) {
		return this.AddItemToInventory(id, 0, inventoryEvent);
	}

	/// <summary>
	/// Grants an item without charging for it. A packCount of 0 means the item's own PackCount is
	/// used. State changes apply only to an item that is not yet purchased or is free, but the
	/// success event, dispatch, refresh and save run on every call with a known id.
	/// </summary>
	public bool AddItemToInventory(int id, int packCount, bool inventoryEvent = true) {
		
		if (!this.itemsById.ContainsKey(id)) {
			Debug.LogWarning(string.Format("Item Id: {0} doesn't exist!", id));
			return false;
		}
		
		ItemInfo item = this.itemsById[id];
		
		if (item == null) {
			Debug.LogError(string.Format("Item Id: {0} is null!", id));
			return false;
		}
		
		if (!this.IsItemPurchased(item) || item.OrigPrice == 0) {
			if (item.IsValuePack && item.ValuePackItems != null && item.ValuePackItems.Count > 0) {
				// Value packs grant each contained item through a recursive call, so every nested
				// grant fires its own events and its own save.
				foreach(ValuePackItemInfo packItem in item.ValuePackItems) {
					if (packItem.Count != 0) {
						this.AddItemToInventory(packItem.Id, packItem.Count, inventoryEvent);
					}
					else {
						this.AddItemToInventory(packItem.Id, inventoryEvent);
					}
				}
			}
			// Each grant raises the upgrade level by one until it reaches Upgradeable.
			if (item.Upgradeable > 0 && item.Upgrades < item.Upgradeable) {
				item.Upgrades++;
			}
			if (item.Consumable) {
				if (packCount == 0) {
					// For example, a consumable with Count 2 and PackCount 3 reaches 5; an
					// explicit packCount of -1, as ChangeSlillNumber passes, would take Count 2
					// down to 1.
					item.Count+=item.PackCount;
				}
				else {
					item.Count+=packCount;
				}
				// Negative pack counts can push Count below zero, so it is clamped to 0.
				if (item.Count < 0) {
					item.Count = 0;
				}
			}
			if (GameDataBase<GameData>.Instance != null) {
				// inventoryEvent chooses between GameData's PurchaseItem and AddItemWithoutEvent;
				// both store the same id, level and count.
				if (inventoryEvent) {
					GameDataBase<GameData>.Instance.PurchaseItem(item.Id, item.Upgrades, item.Count);
				}
				else {
					GameDataBase<GameData>.Instance.AddItemWithoutEvent(item.Id, item.Upgrades, item.Count);
				}
			}
				// A non-consumable counts as owned once fully upgraded (for example Upgrades 3 of
				// Upgradeable 3), when it has no upgrades, or when it is a value pack.
				if (item.Upgrades >= item.Upgradeable || item.Upgradeable == 0 || item.IsValuePack) {
					if (!item.Consumable) {
						item.Purchased = true;
					}
				}
		}
		// isPurchase false tells listeners the item was granted rather than bought.
		if (PurchaseSuccessEvent != null) {
			PurchaseSuccessEvent(item, false);
		}
		this.purchaseEvent.Item = item;
		GameEventDispatcher.Dispatch(this, this.purchaseEvent);
		this.Refresh();

		if (GameDataBase<GameData>.Instance != null) {
			GameDataBase<GameData>.Instance.Save(true);
		}
		return true;
	}
	
	/// <summary>
	/// The callback must be stored before the call, because every route of Purchase reads or clears
	/// this.onPurchase.
	/// </summary>
	public bool Purchase(int id, OnPurchase onPurchase) {
		this.onPurchase = onPurchase;
		return this.Purchase(id);
	}

	private void test()
	{
		ConfirmPurchase("0|");
		return;
	}

	/// <summary>
	/// The result string is split on '|', and a first field of "0" means success; both "0" and
	/// "0|1" succeed, and anything else is treated as Cancel. On success a billing code listed
	/// below grants its pack through PackageBuy. Either way the stored callback is reported once
	/// and cleared, and any open popup is closed with No.
	/// </summary>
	private void ConfirmPurchase(string result) {
		Debug.Log("计费点"+IDData+"    回调函数："+result);
		string[] split = result.Split('|');
		PurchaseResult res = PurchaseResult.Cancel;
		string rate = IDData;

		if (split[0].Equals("0")) {
			int money =MM.getBuyMoney(rate);
			MM.onEvent("6",rate,""+money,"0","");
			switch(rate){
			case "6wGold":
			case "15wGold":
			case "38wGold":
			case "158wGold":
			case "czDlb":
			case "czJS":
			case "czJSlb":
			case "czBJlb":
			case "xsTHlb":
			case "czXQ":
			case "wxTLlb":
			case "10TL":
			case "VIPTQ":
				MainMenuQuit.log +="礼包"+_marketItemPre.MarketId+" : true   ";
				// The pack is looked up by marketItem's id, so marketItem must still hold the item
				// whose purchase is being confirmed.
				this.PackageBuy((MarketItemInfo)GetItem(marketItem.Id));
				break;
			default:
				break;
			}
			// Clearing the code means a later confirmation without a new Purchase matches no pack.
			IDData = "";
			if(PurchaseRefresh!=null)
			{
				this.PurchaseRefresh();
			}

			MainMenuQuit.log +="购买成功 ";
			res = PurchaseResult.Ok;
			
			PlayerPrefs.SetString("GameWaitText","NoShow");

			Debug.Log("1333++++"+result+"       "+res);
		} else {
			if(PurchaseRefresh!=null)
			{
				this.PurchaseRefresh();
			}
			MainMenuQuit.log +="购买失败 ";
			res = PurchaseResult.Cancel;
			Debug.Log("2333++++"+result+"      "+res);
		}
		
		
		if(onPurchase != null) {
			onPurchase(res, string.Empty);
			onPurchase = null;
		}
		if(GUI3DPopupManager.Instance.CurrentPopup!=null)
		{
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		}
		
	}
	private string[] PurchaseMessage = new string[4];	
	/// <summary>
	/// The routes are tried in order: market items not yet purchased, then SDK items, then items
	/// paid from in-game cash. The market route always returns false because its result arrives
	/// later through callbacks or Update. Failure clears the callback and fires
	/// PurchaseFailedEvent.
	/// </summary>
	public bool Purchase(int id)
	{
		ItemInfo item = this.itemsById[id];
		Debug.Log("购买   "+item.Tag);
		if (item is MarketItemInfo)
		{
			// A market item counts here if Market is set or its tag is OpenURL, Twitter or
			// Facebook; one already purchased falls through to the later routes.
			if(((MarketItemInfo)item).Market||((MarketItemInfo)item).Tag=="OpenURL"||((MarketItemInfo)item).Tag=="Twitter"||((MarketItemInfo)item).Tag=="Facebook")
			{
				if (!this.IsItemPurchased(item))
				{
					marketItem = ((MarketItemInfo)item);
					Debug.Log("购买   "+id);
					// Store purchase: the AndroidMarketId becomes the billing code and MarketId is
					// sent to MM.Buy. In the editor the purchase is confirmed at once with "0".
					if(marketItem.Tag=="Skullies"||marketItem.Tag=="Bucks") {
						
						string marketid = string.Empty;
						marketid = this.marketItem.AndroidMarketId;
						Debug.Log("购买=========================："+marketid);
						
						PurchaseMessage[0] = this.marketItem.Type;
						PurchaseMessage[1] = marketid;
						_marketItemPre = marketItem;
						IDData = marketid;
						MM.Buy(marketItem.MarketId);
						
						if(UnityEngine.Application.isEditor)
							ConfirmPurchase("0");
					} else if(this.marketItem.Tag == "OpenURL") {
						this.purchasingOpenURL = true;
						this.timer = this.TotalTimer;
						GameDataBase<GameData>.Instance.PendingEarningHardCash = this.marketItem.HardCash;
						GameDataBase<GameData>.Instance.PendingEarning = this.marketItem.PackCount;
						if (this.marketItem.OneTime) {
							GameDataBase<GameData>.Instance.PurchaseItem(this.marketItem.Id, this.marketItem.Upgrades, this.marketItem.Count);
							this.marketItem.Purchased = true;
						}
						GameDataBase<GameData>.Instance.Save(true);
						if (PurchaseSuccessEvent != null) {
							PurchaseSuccessEvent(item, true);
						}
					}else if(this.marketItem.Tag == "Twitter") {
						// Twitter and Facebook items are credited at once with quantity 1, with no
						// countdown.
						this.PurchaseRes(this.marketItem.AndroidMarketId, string.Empty, 1);
					}else if(this.marketItem.Tag == "Facebook") {
						this.PurchaseRes(this.marketItem.AndroidMarketId, string.Empty, 1);
					}else if(this.marketItem.Type == "gift" || this.marketItem.Type == "coins"|| this.marketItem.Type == "libao" || this.marketItem.Type == "goumai")
					{
						Debug.Log("push:"+marketItem.Id);
						MM.onEvent ("2","push"+marketItem.Id,"","","");
						if(!marketItem.Purchased)
						{
							if(marketItem.Id!=9009)
							{
								PurchaseMessage[0] = this.marketItem.Type;
								_marketItemPre = marketItem;
                                IDData=marketItem.MarketId;
								Debug.Log("购买礼包计费点  "+IDData);
								if(UnityEngine.Application.isEditor)
									ConfirmPurchase("0|1");
                                else{
                                    MM.Buy(marketItem.MarketId);
                                }
							}
							
						}
						
						
					}
					return false;
				}
			}


            
		}

		// SDK items are marked purchased before confirmation and use SDKID as the billing code;
		// ConfirmPurchase then reports success.
		if (item.SDKBuy) {
			Debug.Log("SDK  购买Item  "+item.Name+item.SDKID+"     ##############################");
			IDData = item.SDKID;
			item.Purchased=true;
			ConfirmPurchase("0|1");

		} else if (this.CheckMoney(id)) {
			Debug.Log("Buying..."+item.Name);
			// A market item is exchanged for in-game currency. For example, OrigPrice 10 with
			// PackCount 5000 takes 10 hard cash and adds 5000 soft cash.
			if (item is MarketItemInfo) {
				GameDataBase<GameData>.Instance.PlayerHardCash -= item.OrigPrice;
				GameDataBase<GameData>.Instance.PlayerSoftCash += item.PackCount;

			}
			else {
				if (!this.IsItemPurchased(item))
				{
					// The discounted price is read before AddItemToInventory changes the item's
					// state. The cash is taken afterwards, so the Save at the end of this branch
					// is what stores the deduction.
					int price = this.GetItemPrice(item);
					
					this.AddItemToInventory(id, false);
					
					Debug.Log("cost..."+price);
					if (item.HardCash)
					{
						GameDataBase<GameData>.Instance.PlayerHardCash -= price;
					}
					else {
						GameDataBase<GameData>.Instance.PlayerSoftCash -= price;
					}
					if (this.onPurchase != null) {
						this.onPurchase(PurchaseResult.Ok, string.Empty);
						this.onPurchase = null;
					}
				}
			}
			if (PurchaseSuccessEvent != null) {
				PurchaseSuccessEvent(item, true);
			}
			this.Refresh();
			GameDataBase<GameData>.Instance.Save(true);
			return true;
		}
		Debug.Log("购买结束");
		this.onPurchase = null;
		if (PurchaseFailedEvent != null) {
			PurchaseFailedEvent(item, true);
		}
		return false;
	}

	/// <summary>
	/// Applies pack rewards in two steps: first a PlayerPrefs counter or hard-cash credit chosen by
	/// type or tag, then an id-specific grant. Both GameData and PlayerPrefs are saved at the end.
	/// The items these cases look up must exist in the catalog, because GetItem results are used
	/// without null checks.
	/// </summary>
	public void PackageBuy(MarketItemInfo _marketItem)
	{
		Debug.Log("已经购买大礼包 : "+_marketItem.MarketId);
		
		ItemInfo info = this.itemsById[_marketItem.Id];
		if(info.Type.Equals("Character")||info.Id==9109
			||info.Id==9110||info.Id==9115||info.Id==9116||info.Id==9117||info.Id==9118)
		{
			// Each counter defaults to 1 when missing, so the first pack of a kind stores 2.
			int cha = PlayerPrefs.GetInt("CJhave_characters",1);
			PlayerPrefs.SetInt("CJhave_characters",cha+1);
		}else if(info.Tag.Equals("Jetpack"))
		{
			int jet = PlayerPrefs.GetInt("CJhave_jetpacks",1);
			PlayerPrefs.SetInt("CJhave_jetpacks",jet+1);
		}else if(info.Tag.Equals("AirMount"))
		{
			int air = PlayerPrefs.GetInt("CJhave_airmounts",1);
			PlayerPrefs.SetInt("CJhave_airmounts",air+1);
		}else if(info.Tag.Equals("Snowmobile"))
		{
			int snow = PlayerPrefs.GetInt("CJhave_snowmobiles",1);
			PlayerPrefs.SetInt("CJhave_snowmobiles",snow+1);
		}else if(info.Tag.Equals("Bucks"))
		{
			// Bucks packs credit their PackCount as hard cash here, in addition to any id-specific
			// reward below.
			GameDataBase<GameData>.Instance.PlayerHardCash += _marketItem.PackCount;
		}



		
		switch(_marketItem.Id)
		{
		case 9101:GameDataBase<GameData>.Instance.PlayerSoftCash += 6000;
			break;
		case 9102:GameDataBase<GameData>.Instance.PlayerSoftCash += 15000;
			break;
		case 9103:GameDataBase<GameData>.Instance.PlayerSoftCash += 38000;
			break;
		case 9104:GameDataBase<GameData>.Instance.PlayerSoftCash += 158000;
			break;
		case 9106:GameDataBase<GameData>.Instance.EndlessStrength = true;
			GetItem(9106).Purchased = true;
			// Ids granted this way are added to a '|' separated list in "purchasedId"; a repeat
			// grant adds the id again.
			string _purID = PlayerPrefs.GetString("purchasedId",string.Empty);
			_purID += "9106|";
			PlayerPrefs.SetString("purchasedId",_purID);
			break;
		// 9109 and 9110 each grant one of items 20 and 19, add soft cash and equip the item. Once
		// both are owned, bundle 9107 is flagged as well. 9115 and 9116 do the same without the
		// soft cash, and 9117 and 9118 do it for items 11 and 10 with bundle 9108.
		case 9109:
			GameDataBase<GameData>.Instance.PurchaseItem(20,GetItem(20).Upgrades,GetItem(20).Count);
			GetItem(20).Purchased = true;
			GameDataBase<GameData>.Instance.PlayerSoftCash += 66600;
			this.Equip(20);
			if(GetItem(19).Purchased)
			{
				GetItem(9107).Purchased = true;
				Debug.Log("全部购买9107");
				string _purID10 = PlayerPrefs.GetString("purchasedId",string.Empty);
				_purID10 += "9107|";
				PlayerPrefs.SetString("purchasedId",_purID10);
			}
			
			break;
		case 9110:
			GameDataBase<GameData>.Instance.PurchaseItem(19,GetItem(19).Upgrades,GetItem(19).Count);
			GetItem(19).Purchased = true;
			GameDataBase<GameData>.Instance.PlayerSoftCash += 66600;
			this.Equip(19);
			if(GetItem(20).Purchased)
			{
				GetItem(9107).Purchased = true;
				Debug.Log("全部购买9107");
				string _purID11 = PlayerPrefs.GetString("purchasedId",string.Empty);
				_purID11 += "9107|";
				PlayerPrefs.SetString("purchasedId",_purID11);
			}
			break;
		case 9111:
			GameDataBase<GameData>.Instance.PlayerSoftCash += 66600;
			GameDataBase<GameData>.Instance.PlayerStrength += 10;
			break;
		case 9112:
			if(!GetItem(4502).Purchased)
			{
				GetItem(4502).Purchased = true;
			}
			GetItem(200).Count += 3;
			GameDataBase<GameData>.Instance.PurchaseItem(200,GetItem(200).Upgrades,GetItem(200).Count);
			GameDataBase<GameData>.Instance.PlayerStrength += 10;
			break;
		case 9113:
			GetItem(4702).Purchased = true;
			GetItem(203).Count += 3;
			GameDataBase<GameData>.Instance.PurchaseItem(203,GetItem(203).Upgrades,GetItem(203).Count);
			GameDataBase<GameData>.Instance.PlayerStrength += 10;
			break;
		case 9114:
			Debug.Log("VIP...........");
			GameDataBase<GameData>.Instance.IsVIP = true;
			GetItem(9114).Purchased = true;
			break;


		case 9115:
			GameDataBase<GameData>.Instance.PurchaseItem(20,GetItem(20).Upgrades,GetItem(20).Count);
			GetItem(20).Purchased = true;
			this.Equip(20);
			if(GetItem(19).Purchased)
			{
				GetItem(9107).Purchased = true;
				string _purID10 = PlayerPrefs.GetString("purchasedId",string.Empty);
				_purID10 += "9107|";
				PlayerPrefs.SetString("purchasedId",_purID10);
			}
			break;
		case 9116:
			GameDataBase<GameData>.Instance.PurchaseItem(19,GetItem(19).Upgrades,GetItem(19).Count);
			GetItem(19).Purchased = true;
			this.Equip(19);
			if(GetItem(20).Purchased)
			{
				GetItem(9107).Purchased = true;
				string _purID11 = PlayerPrefs.GetString("purchasedId",string.Empty);
				_purID11 += "9107|";
				PlayerPrefs.SetString("purchasedId",_purID11);
			}
			break;
		case 9117:GameDataBase<GameData>.Instance.PurchaseItem(11,GetItem(11).Upgrades,GetItem(11).Count);
			GetItem(11).Purchased = true;
			GameDataBase<GameData>.Instance.PlayerStrength += 10;
			this.Equip(11);
			if(GetItem(10).Purchased)
			{
				GetItem(9108).Purchased = true;
				Debug.Log("全部购买9108");
				string _purID2 = PlayerPrefs.GetString("purchasedId",string.Empty);
				_purID2 += "9108|";
				PlayerPrefs.SetString("purchasedId",_purID2);
			}
			break;
		case 9118:GameDataBase<GameData>.Instance.PurchaseItem(10,GetItem(10).Upgrades,GetItem(10).Count);
			GetItem(10).Purchased = true;
			GameDataBase<GameData>.Instance.PlayerStrength += 10;
			this.Equip(10);
			if(GetItem(11).Purchased)
			{
				GetItem(9108).Purchased = true;
				Debug.Log("全部购买9108");
				string _purID1 = PlayerPrefs.GetString("purchasedId",string.Empty);
				_purID1 += "9108|";
				PlayerPrefs.SetString("purchasedId",_purID1);
			}
			break;
		case 9119:
			GetItem(200).Count += 10;
			GameDataBase<GameData>.Instance.PurchaseItem(200,GetItem(200).Upgrades,GetItem(200).Count);
			GetItem(203).Count += 10;
			GameDataBase<GameData>.Instance.PurchaseItem(203,GetItem(203).Upgrades,GetItem(203).Count);
			GameDataBase<GameData>.Instance.PlayerStrength += 10;
			// Adds three upgrade levels to item 106 when it is below its cap; an overshoot sets
			// the level to 4. For example, Upgradeable 5 at level 3 gives 6, which is over 5, so
			// the level becomes 4; from level 1 it becomes 4 as well.
			if(GetItem(106).Upgrades<GetItem(106).Upgradeable)
			{
				
				if(GetItem(106).Upgrades + 3 > GetItem(106).Upgradeable)
				{
					GetItem(106).Upgrades = 4;
				}else 
					GetItem(106).Upgrades += 3;
			}
			break;
		case 9120:
			GetItem(4702).Purchased = true;
			AccelerationManager.Instance.setSpurtNum = 5;
			break;
		case 9121:
			GameDataBase<GameData>.Instance.PlayerStrength += 5;
			GameDataBase<GameData>.Instance.PlayerSoftCash += 3000;
			GetItem(9121).Purchased = true;
			break;
		case 9123:
			GameDataBase<GameData>.Instance.PlayerStrength += 10;
			break;
		}
		
		GameDataBase<GameData>.Instance.Save(true);
		PlayerPrefsWrapper.Save();
		
	}
	
	/// <summary>
	/// Invoke finds this method by its name string, so renaming it would stop retries silently.
	/// </summary>
	private void PurchaseRetry() {
		this.PurchaseRes(this.lastProductId, this.lastReceipt, this.lastQuantity);
	}
	
	/// <summary>
	/// Validation is reported as successful straight away, so the stored product id is credited
	/// without any remote check.
	/// </summary>
	private void PurchaseRes(string productId, string receipt, int quantity) {
		this.lastProductId = productId;
		this.lastReceipt = receipt;
		this.lastQuantity = quantity;
		this.onValidateReceiptPurchaseRes(true, true);
	}
	
	/// <summary>
	/// On failure a retry is scheduled until the attempt limit is reached, and then an error is
	/// reported. On success the first MarketItemInfo whose AndroidMarketId equals lastProductId is
	/// credited with its PackCount, in hard or soft cash as its HardCash flag says. One-time items
	/// are also recorded.
	/// </summary>
	private void onValidateReceiptPurchaseRes(bool res, bool receiptIsValid) {
		
		if (!res) {
			this.receiptValidateTryNumber++;
			if (this.receiptValidateTryNumber < RECEIPT_VALIDATION_MAX_NUMBER) {
				Debug.Log(string.Format("Purchase receipt validation retry: {0}", this.receiptValidateTryNumber));
				base.Invoke("PurchaseRetry", RECEIPT_VALIDATION_RETRY_TIME);
			}
			else {
				// This call and the error reports below use onPurchase without a null check, so a
				// purchase started without a callback must not reach them.
				this.onPurchase(PurchaseResult.Error, "Receipt verification failed");
			}
		}
		else if (receiptIsValid) {
			MarketItemInfo item = null;
			foreach (var o in this.items) {
				if (o is MarketItemInfo) {
					MarketItemInfo mi = (MarketItemInfo)o;
					string marketId = string.Empty;
					marketId = mi.AndroidMarketId;
					if (marketId == this.lastProductId) {
						item = mi;
						break;
					}
				}
			}
			if (item != null) {
				if (item.HardCash) {
					GameDataBase<GameData>.Instance.PlayerHardCash += item.PackCount;
				}
				else {
					GameDataBase<GameData>.Instance.PlayerSoftCash += item.PackCount;
				}
				if (item.OneTime) {
					GameDataBase<GameData>.Instance.PurchaseItem(item.Id, item.Upgrades, item.Count);
					item.Purchased = true;
				}
				GameDataBase<GameData>.Instance.Save(true);
				if (this.onPurchase != null) {
					this.onPurchase(PurchaseResult.Ok, string.Empty);
				}
				if (PurchaseSuccessEvent != null) {
					PurchaseSuccessEvent(item, true);
				}
			}
			else {
				this.onPurchase(PurchaseResult.Error, string.Empty);
			}
			this.onPurchase = null;
		}
		else {
			this.onPurchase(PurchaseResult.Error, "Purchase validation failed...");
			this.onPurchase = null;
		}
	}

		
	/// <summary>
	/// Reports the error but keeps the callback, so a later result can still reach the same caller.
	/// </summary>
	private void PurchaseError(string error) {
		Debug.Log("Store.PurchaseError");
		if (this.onPurchase != null) {
			this.onPurchase(PurchaseResult.Error, error);
		}
	}
	
	private void PurchaseCancel(string error) {
		Debug.Log("Store.PurchaseCancel");
		if (this.onPurchase != null) {
			this.onPurchase(PurchaseResult.Cancel, string.Empty);
		}
	}
	
	/// <summary>
	/// True if any non-market item that is not yet purchased has a non-zero discounted price the
	/// player can afford in its own currency. GameData must exist.
	/// </summary>
	public bool CanPurchaseItems() {
		foreach (ItemInfo item in this.items) {
			if (item is MarketItemInfo || this.IsItemPurchased(item)) {
				continue;
			}
			int price = this.GetItemPrice(item);
			if (item.HardCash) {
				if (price != 0 && price <= GameDataBase<GameData>.Instance.PlayerHardCash) {
					return true;
				}
			}
			else {
				if (price != 0 && price <= GameDataBase<GameData>.Instance.PlayerSoftCash) {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Like CanPurchaseItems, but only items priced in hard cash are counted.
	/// </summary>
	public bool CanPurchaseItemsHardCash() {
		foreach (ItemInfo item in this.items) {
			if (item is MarketItemInfo || this.IsItemPurchased(item)) {
				continue;
			}
			int price = this.GetItemPrice(item);
			if (item.HardCash) {
				if (price != 0 && price <= GameDataBase<GameData>.Instance.PlayerHardCash) {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Like CanPurchaseItems, but only items priced in soft cash are counted.
	/// </summary>
	public bool CanPurchaseItemsSoftCash() {
		foreach (ItemInfo item in this.items) {
			if (item is MarketItemInfo || this.IsItemPurchased(item)) {
				continue;
			}
			int price = this.GetItemPrice(item);
			if (!item.HardCash) {
				if (price != 0 && price <= GameDataBase<GameData>.Instance.PlayerSoftCash) {
					return true;
				}
			}
		}
		return false;
	}
	
	public int CanPurchaseItemsCount() {
		return this.CanPurchaseItemsCount(string.Empty, string.Empty);
	}
	
	public int CanPurchaseItemsCount(string types) {
		return this.CanPurchaseItemsCount(types, string.Empty);
	}
	
	/// <summary>
	/// types is a comma-separated list compared by exact match with no trimming, so "A, B" matches
	/// type " B" but not "B". Empty types or tag means no filter, but types must not be null
	/// because Split is called on it. Disabled, coming-soon, market and purchased items are
	/// excluded.
	/// </summary>
	public int CanPurchaseItemsCount(string types, string tag, bool includeSoftCash = true, bool includeHardCash = true) {
		int count = 0;
		string[] arrayTypes = types.Split(',');
		foreach (ItemInfo item in this.items) {
			if (item is MarketItemInfo || !item.Enabled || item.ComingSoon || this.IsItemPurchased(item) || (!string.IsNullOrEmpty(types) && Array.IndexOf(arrayTypes, item.Type) < 0) || (!string.IsNullOrEmpty(tag) && item.Tag != tag)) {
				continue;
			}
			int price = this.GetItemPrice(item);
			if (item.HardCash) {
				if (includeHardCash && price != 0 && price <= GameDataBase<GameData>.Instance.PlayerHardCash) {
					count++;
				}
			}
			else {
				if (includeSoftCash && price != 0 && price <= GameDataBase<GameData>.Instance.PlayerSoftCash) {
					count++;
				}
			}
		}
		return count;
	}
	
	/////////////////////////////////
	// EQUIPPABLES
	/////////////////////////////////
	
	protected ItemInfo LoadCurrentEquip(string equipType) {
		// The slot's item id is stored under "equipped_<type>_id"; -1 means nothing is saved.
		int id = PlayerPrefsWrapper.GetInt("equipped_" + equipType + "_id", -1);
		if (id != -1) {
			ItemInfo item = this.GetItem(id);
			return item;
		}
		return null;
	}
	
	private void SaveCurrentEquip(ItemInfo item) {
		PlayerPrefsWrapper.SetInt("equipped_" + item.EquipType + "_id", item.Id);
	}
	
	private void ClearCurrentEquip(ItemInfo item) {
		PlayerPrefsWrapper.DeleteKey("equipped_" + item.EquipType + "_id");
	}

	/// <summary>
	/// Compares against the saved id in PlayerPrefs rather than equippedItems, so it works before
	/// anything has been equipped in this session.
	/// </summary>
	protected bool IsEquipped(ItemInfo item) {
		if (item.Equippable) {
			ItemInfo current = this.LoadCurrentEquip(item.EquipType);
			if (current != null && item.Id == current.Id) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A saved equip counts only if the item is still flagged purchased; otherwise null is
	/// returned.
	/// </summary>
	public ItemInfo GetEquippedItemValidated(string type) {
		ItemInfo itemInfo = this.LoadCurrentEquip(type);
		if (itemInfo != null && itemInfo.Purchased) {
			return itemInfo;
		}

		return null;
	}
	
	public void Equip(int id) {
		ItemInfo item = this.GetItem(id);
		if (item != null) {
			this.Equip(item);
		}
	}
	
	/// <summary>
	/// A different item already in the same slot is unequipped first with equipNext true, so its
	/// coin and score bonuses are removed before the new ones are added. Equipping the item already
	/// in the slot skips that step. GameData must exist.
	/// </summary>
	public void Equip(ItemInfo item) {
		UnityEngine.Debug.Log("装备"+item.Name);
		if (this.equippedItems.ContainsKey(item.EquipType) && this.equippedItems[item.EquipType] != null && this.equippedItems[item.EquipType].Id != item.Id) {
			this.Unequip(this.equippedItems[item.EquipType], true);
		}
		this.equippedItems[item.EquipType] = item;
		this.SaveCurrentEquip(item);
		item.Equipped = true;
		this.EquipEventCallback(item);
		
		//装备技能
		skillItem = item;

		GameDataBase<GameData>.Instance.addCoin_Per += item.AddCoin_percent;
		GameDataBase<GameData>.Instance.addScore_Per += item.AddScore_percent;


	}
	
	public void Unequip(int id, bool equipNext = false) {
		ItemInfo item = this.GetItem(id);
		if (item != null) {
			this.Unequip(item, equipNext);
		}
	}
	
	/// <summary>
	/// The guard checks only that the item's slot is occupied. The saved key for the slot is
	/// deleted whether or not that check passes.
	/// </summary>
	public void Unequip(ItemInfo item, bool equipNext = false) {
		if (this.equippedItems.ContainsKey(item.EquipType)) {
			item.Equipped = false;
			this.UnequipEventCallback(item, equipNext);
			this.equippedItems.Remove(item.EquipType);
			skilledItem = item;

			GameDataBase<GameData>.Instance.addCoin_Per -= item.AddCoin_percent;
			GameDataBase<GameData>.Instance.addScore_Per -= item.AddScore_percent;
		}
		this.ClearCurrentEquip(item);
	}

	/// <summary>
	/// Applies up to three skill names in order with +1 through ChangeSlillNumber, which itself
	/// ignores null or empty names. An item with no SkillPictureGroup is skipped.
	/// </summary>
	public void EquipSkill(ItemInfo item)
	{
		Debuger.Log(1+item.SkillPictureName1);
		Debuger.Log(2+item.SkillPictureName2);
		Debuger.Log(3+item.SkillPictureName3);
		if(item == null || item.SkillPictureGroup == null)
		{
			return;
		}
		if(item.SkillPictureName1 == null && item.SkillPictureName1 == string.Empty)
		{
			return;
		}
		ChangeSlillNumber(item.SkillPictureName1,1);
		if(item.SkillPictureName2 == null && item.SkillPictureName2 == string.Empty)
		{
			return;
		}
		ChangeSlillNumber(item.SkillPictureName2,1);
		if(item.SkillPictureName3 == null && item.SkillPictureName3 == string.Empty)
		{
			return;
		}
		ChangeSlillNumber(item.SkillPictureName3,1);

	}
	/// <summary>
	/// Reverses EquipSkill by passing -1 for each skill name.
	/// </summary>
	public void UnEquipSkill(ItemInfo item, bool equipNext = false)
	{

		if(item == null || item.SkillPictureGroup == null)
		{
			return;
		}
		if(item.SkillPictureName1 == null && item.SkillPictureName1 == string.Empty)
		{
			return;
		}
		ChangeSlillNumber(item.SkillPictureName1,-1);
		if(item.SkillPictureName2 == null && item.SkillPictureName2 == string.Empty)
		{
			return;
		}
		ChangeSlillNumber(item.SkillPictureName2,-1);
		if(item.SkillPictureName3 == null && item.SkillPictureName3 == string.Empty)
		{
			return;
		}
		ChangeSlillNumber(item.SkillPictureName3,-1);
	}
	/// <summary>
	/// Bird, Jetpack, Snowball and Snowmobile set skillId to 0, 1, 2 or 3 on +1 and to -1 on
	/// removal. Clover, FallSave, HeadStart and Shield change the count of item 205, 203, 201 or
	/// 200 by the given number through the Shop singleton, not necessarily this instance. Unknown
	/// names do nothing.
	/// </summary>
	private void ChangeSlillNumber(string skillname,int number)
	{
		Debug.Log(skillname+"---"+number);
		if(skillname != null && skillname != "")
		{
			switch (skillname)
			{
			case "Bird":
				skillId = number == 1 ? 0 : -1;
				break;
			case "Clover":
				MonoBehaviorSingletonCreate<Shop>.Instance.AddItemToInventory(205,number,true);
				break;
			case "FallSave":
				MonoBehaviorSingletonCreate<Shop>.Instance.AddItemToInventory(203,number,true);
				break;
			case "HeadStart":
				MonoBehaviorSingletonCreate<Shop>.Instance.AddItemToInventory(201,number,true);
				break;
			case "Jetpack":
				skillId = number == 1 ? 1 : -1;
				break;
			case "Shield":
				MonoBehaviorSingletonCreate<Shop>.Instance.AddItemToInventory(200,number,true);
				break;
			case "Snowball":
				skillId = number == 1 ? 2 : -1;
				break;
			case "Snowmobile":
				skillId = number == 1 ? 3 : -1;
				break;
			}
		}
	}
	
	/////////////////////////////////
	// SELECTABLES
	/////////////////////////////////
	
	protected ItemInfo LoadCurrentSelect(string selectType) {
		// The saved id is stored under "selected_<type>_id", in the same way as equips.
		int id = PlayerPrefsWrapper.GetInt("selected_" + selectType + "_id", -1);
		if (id != -1) {
			ItemInfo item = this.GetItem(id);
			return item;
		}
		return null;
	}
	
	private void SaveCurrentSelect(ItemInfo item) {
		PlayerPrefsWrapper.SetInt("selected_" + item.SelectType + "_id", item.Id);
	}
	
	private void ClearCurrentSelect(ItemInfo item) {
		PlayerPrefsWrapper.DeleteKey("selected_" + item.SelectType + "_id");
	}
	
	protected bool IsSelected(ItemInfo item) {
		if (item.Selectable) {
			ItemInfo current = this.LoadCurrentSelect(item.SelectType);
			if (current != null && item.Id == current.Id) {
				return true;
			}
		}
		return false;
	}
	
	public ItemInfo GetSelectedItemValidated(string type) {
		ItemInfo itemInfo = this.LoadCurrentSelect(type);
		if (itemInfo != null && itemInfo.Purchased) {
			return itemInfo;
		}
		
		return null;
	}
	
	public void Select(int id) {
		ItemInfo item = this.GetItem(id);
		if (item != null) {
			this.Select(item);
		}
	}
	
	/// <summary>
	/// Works like Equip for the selection slot named by SelectType, but without bonuses or skill
	/// tracking.
	/// </summary>
	public void Select(ItemInfo item) {
		if (this.selectedItems.ContainsKey(item.SelectType) && this.selectedItems[item.SelectType] != null && this.selectedItems[item.SelectType].Id != item.Id) {
			this.Unselect(this.selectedItems[item.SelectType]);
		}
		this.selectedItems[item.SelectType] = item;
		this.SaveCurrentSelect(item);
		item.Selected = true;
		this.SelectEventCallback(item);
	}
	
	public void Unselect(int id) {
		ItemInfo item = this.GetItem(id);
		if (item != null) {
			this.Unselect(item);
		}
	}
	
	public void Unselect(ItemInfo item) {
		if (this.selectedItems.ContainsKey(item.SelectType)) {
			item.Selected = false;
			this.UnselectEventCallback(item);
			this.selectedItems.Remove(item.SelectType);
		}
		this.ClearCurrentSelect(item);
	}
	
	/// <summary>
	/// The Y key writes every item's id, purchased flag, name and type to the log. The OpenURL
	/// countdown uses GUI3DManager's DeltaTime, so with TotalTimer at 3 the credit lands about
	/// three of its seconds after the purchase.
	/// </summary>
	private void Update() {
		if (Input.GetKeyDown(KeyCode.Y)) {
			for (int i = 0; i < items.Count; i++) {
				Debug.Log(" ID: " + items[i].Id + " 购买: " + items[i].Purchased + " 名字： " + this.items[i].Name+" 类型： "+this.items[i].Type );
			}
		}
		if (this.purchasingOpenURL) {
			this.timer -= MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
			if (this.timer <= 0) {
				string marketId = string.Empty;

					marketId = this.marketItem.AndroidMarketId;

				this.lastProductId = marketId;
				this.lastReceipt = string.Empty;
				this.lastQuantity = 1;
				// The pending earning is cleared before the credit, and the flag is cleared
				// afterwards, so the credit happens once.
				GameDataBase<GameData>.Instance.PendingEarning = 0;
				this.onValidateReceiptPurchaseRes(true, true);
				this.purchasingOpenURL = false;
			}
		}
	}
	
	/// <summary>
	/// OnTransaction is passed as the handler for each restored transaction; subclasses override it
	/// to grant them.
	/// </summary>
	public void RestoreTransactions(SolriZaInAppRestoreSuccess onSuccess, SolriZaInAppOnError onError) {
		SolnoLioInApp.Instance.RestoreTransactions(onSuccess, onError, OnTransaction);
	}
	
	/// <summary>
	/// DisableFor holds ';' separated integers compared with (int)Application.platform. For
	/// example, "8;11" hides the item on the platforms with those enum values. Each entry must
	/// parse as an int, so an empty entry such as a trailing ';' makes int.Parse throw.
	/// </summary>
	protected virtual bool IsItemAvailable(ItemInfo item) { 
		string disableFor = item.DisableFor;
		if (disableFor == null || disableFor == string.Empty) {
			return true;
		}
		string[] platforms = disableFor.Split(';');
		foreach (string platform in platforms) {
			int p = int.Parse(platform);
			if ((int)Application.platform == p) {
				return false;
			}
		}
		return true;
	}
	
	protected virtual void OnTransaction(string itemId, string receipt, int quantity) {
	}
	
	/// <summary>
	/// Called at the end of ConsumeItem, after listeners have been refreshed; empty by default.
	/// </summary>
	protected virtual void OnConsumeItem(ItemInfo item) {
	}
	/// <summary>
	/// One parsed entry of the JSON array read by ShowWin, holding its "type" and "g1" values as
	/// strings.
	/// </summary>
	public class Activety
	{
		public string Type;
		public string G1 ;
		
		public Activety(string _type,string _g1)
		{
			this.Type = _type;
			this.G1 = _g1;
		}
	}
	
	/// <summary>
	/// Parses a JSON array of objects with "type" and "g1". If any entry of type "37" has a g1 that
	/// contains the card id from MM.GetMSICardID, it logs one message and returns; otherwise it
	/// logs the other. The outcome only appears in the log.
	/// </summary>
	private void ShowWin(string code){
		Debug.Log(code+"<<<<<<<<<<<<<<<<<<");
		List<Activety> mActivity = new List<Activety> ();
		JsonData[] jd_save = JsonMapper.ToObject<JsonData[]> (code);
		foreach (var item in jd_save) {
			mActivity.Add(new Activety(item["type"].ToString(),item["g1"].ToString()));
		}
		foreach(var item in mActivity)
		{
			if(item.Type == "37")
			{
				string mCardId = MM.GetMSICardID().ToString();
				if(item.G1.Contains(mCardId))
				{
					Debug.Log("显示二次弹框");
					return ;
				}
			}
		}
		Debug.Log("不显示二次弹框");
		return ;
	}
}
