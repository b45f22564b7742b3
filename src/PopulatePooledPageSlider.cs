/*
 * Fills the ShopPageSlider on the same object with the shop's items of one Type, optionally
 * narrowed by tags. It fills the slider once when GUI3DInit runs, then keeps it current by
 * handling Shop purchase events. GUI3DDestroy unsubscribes.
 */
using UnityEngine;

public class PopulatePooledPageSlider : MonoBehaviour, IGUI3DInit
{
	public string Type;
	public string TagFilter;
	public GUI3DTransition transition;
	
	private ShopPageSlider pageSlider;
	private Shop shop;
	private ItemInfo[] itemList;
	
	public void GUI3DInit()
	{
		shop = Shop.Instance;
		shop.PurchaseSuccessEvent += OnPurchase;
		Populate();
	}
	
	public void GUI3DDestroy()
	{
		if (shop != null) {
			shop.ClearListeners();
			shop.PurchaseSuccessEvent -= OnPurchase;
		}
	}
	
	void OnEnable()
	{
	}
	
	public void Populate()
	{
		pageSlider = GetComponent<ShopPageSlider>();
		itemList = Shop.Instance.GetItemsByType(Type);
		string[] tags = null;
		// TagFilter is a semicolon-separated list; "A;B" gives two tags, and an item is added if
		// its Tag equals either one.
		if (TagFilter != string.Empty) {
			tags = TagFilter.Split(';');
		}
		if (itemList != null && itemList != null) {
			for (int i=0; i<itemList.Length; i++) {
				ItemInfo info = itemList[i];
				// One-time market items that are already purchased are left out of the slider.
				if (info is MarketItemInfo && ((MarketItemInfo)info).OneTime && info.Purchased)
					continue;

				if (tags != null) {
					foreach (string tag in tags) {
						if (info.Tag == tag) {
							pageSlider.AddItem(info, info.Tag);
							break;
						}
					}
				} else {
					pageSlider.AddItem(info, info.Tag);
				}
			}
		}
	}
	void OnPurchase(ItemInfo item, bool isPurchase)
	{
		// One-time or day-limited market items rebuild the whole list, but only if they came from
		// this slider's list. Other items refresh just their own entry.
		if (item is MarketItemInfo && (((MarketItemInfo)item).OneTime || ((MarketItemInfo)item).Days > 0)) {
			if (HasItem(item)) {
				pageSlider.RefreshItemsList();
			}
		} else {
			pageSlider.RefreshItem(item);
		}
	}

	bool HasItem(ItemInfo item)
	{
		foreach (ItemInfo i in itemList) {
			if (i.Id == item.Id) {
				return true;
			}
		}

		return false;
	}
}
