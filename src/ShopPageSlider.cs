/*
 * Decides which shop items the pooled page slider shows, based on platform, the cooldown since the
 * last social share, and purchase state. The checks run in order and the first matching branch
 * decides. Platform-specific items on the wrong platform are also marked disabled.
 */
using UnityEngine;

public class ShopPageSlider : GUI3DPooledPageSlider<ItemInfo, ShopPage>
{
    protected override bool CustomFilterVisibility (ItemInfo item)
    {
        if (item.IsTegraItem)
        {
            if(QualityManager.IsTegra4())
            {
                return true;
            }
            else
            {
                // Besides hiding the item, this marks the item itself as disabled.
                item.Enabled = false;
                return false;
            }
        }
        else if(item.IsBlackberryItem)
        {
            if (Application.platform == RuntimePlatform.BB10Player)
            {
                return true;
            }
            else
            {
                item.Enabled = false;
                return false;
            }
        }
        else if (item is MarketItemInfo && ((MarketItemInfo)item).Days > 0)
        {
            int daysNeed = ((MarketItemInfo)item).Days;
            int diffDays = 0;
            if (item.Tag == "Twitter")
            {
                diffDays = (System.DateTime.Now.Date - GameDataBase<GameData>.Instance.LastTwitterDate).Days;
            }
            else if (item.Tag == "Facebook")
            {
                diffDays = (System.DateTime.Now.Date - GameDataBase<GameData>.Instance.LastFacebookDate).Days;
            }

            if (diffDays <= daysNeed)
            {
                return false;
            }

            return true;
        }

        else if (item is MarketItemInfo && ((MarketItemInfo)item).OneTime && item.Purchased)
        {
            Debug.Log("Item: " + item.Name + " hide...");
            return false;
        }
        else if (!item.HiddenItem || item.Purchased)
        {
                if(item.IsValuePack)
                {
                    if(item.Purchased)
                        return false;
                }

                return true;
        }

        return false;
    }
}
