/*
 * Switches the shop's tab control to a requested tab and can scroll that tab's page slider to a
 * given item and make it blink. The two ShowTabWithSomethingToBuy methods scan the tabs in a fixed
 * order: characters, mounts, upgrades, boosts, worlds. They open the first tab containing an item
 * the player can afford in the chosen currency, asking the shop through each tab's AvailableItems
 * component.
 */
using UnityEngine;

public class ShopGUI : MonoBehaviorSingletonGUI3D<ShopGUI>
{
    /// <summary>
    /// None is -1 and matches no case in ShowTab, so only the item highlight step can run.
    /// </summary>
    public enum ShopTab { None = -1, Characters = 0, Mounts = 1, Upgrades = 2, Boosts = 3, Worlds = 4 }

    public GUI3DTabControl tabControl;
    public GUI3DTab tabCharacters;
    public GUI3DTab tabMounts;
    public GUI3DTab tabUpgrades;
    public GUI3DTab tabBoosts;
    public GUI3DTab tabWorlds;

    /// <summary>
    /// A shopItemIdToShow of -1 means no item should be revealed.
    /// </summary>
    public void ShowTab(ShopTab tab, int shopItemIdToShow = -1)
    {
        switch (tab)
        {
            case ShopTab.Characters:
                tabControl.SwitchToTab(tabCharacters.name);
                break;
            case ShopTab.Mounts:
                tabControl.SwitchToTab(tabMounts.name);
                break;
            case ShopTab.Upgrades:
                tabControl.SwitchToTab(tabUpgrades.name);
                break;
            case ShopTab.Boosts:
                tabControl.SwitchToTab(tabBoosts.name);
                break;
            case ShopTab.Worlds:
                tabControl.SwitchToTab(tabWorlds.name);
                break;
        }

        if (shopItemIdToShow != -1)
        {
            // The slider is found under whichever tab is active after the switch; with
            // ShopTab.None, that is the tab that was already open.
            ShopPageSlider pageSlider = tabControl.ActiveTab.Content.GetComponentInChildren<ShopPageSlider>();
            ItemInfo item = Shop.Instance.GetItem(shopItemIdToShow);
            if (pageSlider != null && item != null)
            {
                int itemPageNumber = pageSlider.GetItemPageNumber(item);
                // A negative page number means the item is on no page of this slider, and nothing
                // changes.
                if (itemPageNumber >= 0)
                {
                    pageSlider.CurrentPage = itemPageNumber;

                    GUI3DPooledPageSliderItem<ItemInfo, ShopPage> itemObj = pageSlider.GetItemGuiObject(item);
                    // Only ShopItem objects can blink; any other item object is left as it is.
                    if (itemObj is ShopItem)
                    {
                        ShopItem shopItem = (ShopItem)itemObj;
                        shopItem.EnableBlink();
                    }
                }
            }
        }
    }

    /// <summary>
    /// If no tab has an affordable item, the current tab stays open.
    /// </summary>
    public void ShowTabWithSomethingToBuyInSkullies()
    {
        if (GetItemsCountAvailableInTab(tabCharacters, true, false) > 0)
        {
            tabControl.SwitchToTab(tabCharacters.name);
        }else
        if (GetItemsCountAvailableInTab(tabMounts, true, false) > 0)
        {
            tabControl.SwitchToTab(tabMounts.name);
        }else
        if (GetItemsCountAvailableInTab(tabUpgrades, true, false) > 0)
        {
            tabControl.SwitchToTab(tabUpgrades.name);
        }else
        if (GetItemsCountAvailableInTab(tabBoosts, true, false) > 0)
        {
            tabControl.SwitchToTab(tabBoosts.name);
        }else
        if (GetItemsCountAvailableInTab(tabWorlds, true, false) > 0)
        {
            tabControl.SwitchToTab(tabWorlds.name);
        }
    }

    public void ShowTabWithSomethingToBuyInBucks()
    {
        if (GetItemsCountAvailableInTab(tabCharacters, false, true) > 0)
        {
            tabControl.SwitchToTab(tabCharacters.name);
        }
        else if (GetItemsCountAvailableInTab(tabMounts, false, true) > 0)
        {
            tabControl.SwitchToTab(tabMounts.name);
        }
        else if (GetItemsCountAvailableInTab(tabUpgrades, false, true) > 0)
        {
            tabControl.SwitchToTab(tabUpgrades.name);
        }
        else if (GetItemsCountAvailableInTab(tabBoosts, false, true) > 0)
        {
            tabControl.SwitchToTab(tabBoosts.name);
        }
        else if (GetItemsCountAvailableInTab(tabWorlds, false, true) > 0)
        {
            tabControl.SwitchToTab(tabWorlds.name);
        }
    }

    /// <summary>
    /// Returns 0 when the tab has no AvailableItems component; the two flags choose which
    /// currencies count toward the total.
    /// </summary>
    private int GetItemsCountAvailableInTab(GUI3DTab tab, bool includeSoftCash, bool includeHardCash)
    {
        AvailableItems itemType = tab.GetComponentInChildren<AvailableItems>();

        if(itemType)
        {
            return Shop.Instance.CanPurchaseItemsCount(itemType.Type, itemType.Tag, includeSoftCash, includeHardCash);
        }

        return 0;
    }
}
