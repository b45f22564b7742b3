/*
 * Base view for one shop item in a pooled page slider. It refreshes itself when the shop
 * refreshes, or when its own item is equipped, unequipped, selected or unselected. The shop
 * listeners are added once in Awake. The button's release handler is attached while the page is
 * active and detached when it becomes inactive, and isActive keeps that from happening twice.
 * OnRelease is an empty hook for subclasses.
 */
using UnityEngine;

public class ShopPageSliderItem : GUI3DPooledPageSliderItem<ItemInfo, ShopPage>
{
    public GUI3DText Name;
    public GUI3DText Depict;
    public GUI3DObject Icon;
    public GUI3DObject Iconbg;
    public GUI3DButton Button;

    protected Vector3 iconPosition;
    protected Shop shop;
    /// <summary>
    /// Tracks whether OnRelease is currently attached, so repeated ActivePage or InactivePage calls
    /// do not add or remove it twice.
    /// </summary>
    private bool isActive;

    protected override void Awake()
    {
        base.Awake();

        if (shop == null)
        {
            // If no shop singleton exists yet, no listeners are added and this item will not
            // refresh on shop events.
            shop = Shop.Instance;
        }
        if (shop != null)
        {
            shop.AddRefreshEventListener(Refresh);
            shop.AddEquipEventListener(OnEquip);
            shop.AddUnequipEventListener(OnUnequip);
            shop.AddSelectEventListener(OnSelect);
            shop.AddUnselectEventListener(OnUnselect);
        }

        if (Icon)
        {
            // The icon's starting local position is stored for subclasses to restore or offset
            // from.
            iconPosition = Icon.transform.localPosition;
        }
    }

    public override void Create(ItemInfo item, object[] optionalParams, GUI3DPooledPageSlider<ItemInfo, ShopPage> pageSlider)
    {
        base.Create(item, optionalParams, pageSlider);
        // The slider item takes the tag of the item it displays.
        Tag = item.Tag;
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }
    void OnDisable()
    {
        // Only for item id 9009, the icon background's position and size are set back to fixed
        // values when the item is disabled.
        if (Iconbg && this.Item.Id == 9009)
        {
            Iconbg.transform.localPosition = new Vector3(0, 0, -2.0f);

            Iconbg.ObjectSize = new Vector2(211, 397);
            Iconbg.ObjectSize = new Vector2(211, 398);
        }
    }

    public override void ActivePage()
    {
        base.ActivePage();
        if (Button != null && !isActive)
        {
            Button.ReleaseEvent += OnRelease;
        }

        isActive = true;
    }

    public override void InactivePage()
    {
        base.InactivePage();

        if (Button != null && isActive)
        {
            Button.ReleaseEvent -= OnRelease;
        }

        isActive = false;
    }

    protected virtual void OnRelease(GUI3DOnReleaseEvent evt)
    {

    }

    #region Listeners
    public virtual void OnEquip(ItemInfo item)
    {
        // Matching by Id means events for other items are ignored; the same pattern is used by the
        // three handlers below.
        if (item.Id == this.Item.Id)
        {
            Refresh();
        }
    }

    public virtual void OnUnequip(ItemInfo item, bool equipNext)
    {
        if (item.Id == this.Item.Id)
        {
            Refresh();
        }
    }

    public virtual void OnSelect(ItemInfo item)
    {
        if (item.Id == this.Item.Id)
        {
            Refresh();
        }
    }

    public virtual void OnUnselect(ItemInfo item)
    {
        if (item.Id == this.Item.Id)
        {
            Refresh();
        }
    }
    #endregion
}
