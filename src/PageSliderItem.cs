using UnityEngine;

/// <summary>
/// Generic page slider item class.
/// </summary>
public class PageSliderItem : GUI3DObject
{
    /// <summary>
    /// Item.
    /// </summary>
    public ItemInfo Item;

    /// <summary>
    /// The page slider.
    /// </summary>
    public GUI3DPageSlider PageSlider;

    /// <summary>
    /// The name gui text.
    /// </summary>
    public GUI3DText Name;

    /// <summary>
    /// The icon gui object.
    /// </summary>
    public GUI3DObject Icon;

    /// <summary>
    /// The action button.
    /// </summary>
    public GUI3DButton Button;

    /// <summary>
    /// Icon's local position from the scene, kept for derived classes. Icon must be assigned before
    /// Awake runs.
    /// </summary>
    protected Vector3 iconPosition;

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        iconPosition = Icon.transform.localPosition;
    }

    /// <summary>
    /// Create the item.
    /// </summary>
    /// <param name="item">Item info.</param>
    /// <param name="pageSlider">Page slider.</param>
    public virtual void Create(ItemInfo item, GUI3DPageSlider pageSlider)
    {
        // item must not be null; its Tag becomes this object's Tag.
        Item = item;
        Tag = item.Tag;
        PageSlider = pageSlider;
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();

        // Paired with the removal in OnDisable so a re-enabled item handles each release once.
        // Refresh runs on every enable.
        if (Button != null)
            Button.ReleaseEvent += OnRelease;

        Refresh();
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        if (Button != null)
            Button.ReleaseEvent -= OnRelease;
    }

    /// <summary>
    /// Refresh the item state.
    /// </summary>
    public virtual void Refresh() { }

    /// <summary>
    /// Raises the release event.
    /// </summary>
    /// <param name="evt">Evt.</param>
    protected virtual void OnRelease(GUI3DOnReleaseEvent evt) { }

    /// <summary>
    /// Raises the purchase event.
    /// </summary>
    public virtual void OnPurchase() { }

    /// <summary>
    /// Raises the equip event.
    /// </summary>
    /// <param name="item">Item.</param>
    public virtual void OnEquip(ItemInfo item)
    {
        // Only the matching item refreshes. Item must be set by Create before equip events arrive.
        if (item.Id == Item.Id)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Raises the unequip event.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="equipNext">If set to <c>true</c> equip next.</param>
    public virtual void OnUnequip(ItemInfo item, bool equipNext)
    {
        // Same rule as OnEquip; equipNext is not used here.
        if (item.Id == Item.Id)
        {
            Refresh();
        }
    }
}
