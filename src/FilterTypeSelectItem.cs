/*
 * A page-slider entry for one item tag within Type. Releasing it hides the type selector, filters
 * the container's slider to the entry's tag and shows the container. Refresh updates the nested
 * AvailableItems badge, the name and the icon, and takes ItemsContainer and SelectType from
 * OptionalParams. The icon shows the currently equipped item for known tags, or else the entry's
 * own item, using HD art when it exists.
 */
using UnityEngine;

public class FilterTypeSelectItem : ShopPageSliderItem
{
	public ItemsContainer ItemsContainer = null;
	public GUI3DObject SelectType = null;

	public string Type = "Gear";

	ShopPageSlider charPageSlider;

    AvailableItems availableItems;
    

    /// <summary>
    /// Relies on ItemsContainer and SelectType having been set, either in the inspector or by
    /// Refresh from OptionalParams.
    /// </summary>
    protected override void OnRelease(GUI3DOnReleaseEvent evt)
	{
		SelectType.SetVisible(false);

		charPageSlider = ItemsContainer.ShopPageSlider;
		charPageSlider.SetFilter(Item.Tag);
        ItemsContainer.SetVisible(true);
 	}

	public override void Refresh()
	{
		if (Item == null)
		{
			return;
		}

        // The child badge is looked up once and cached; each refresh re-scopes it to this entry's
        // Type and tag.
        if (availableItems == null)
        {
            availableItems = transform.GetComponentInChildren<AvailableItems>();
        }
        if (availableItems != null)
        {
            availableItems.Type = Type;
            availableItems.Tag = Item.Tag;
            availableItems.Refresh();
        }

        if (Name != null)
		{
			Name.SetText(Item.Name);
		}
        SetIcon();

		// The parameters are taken only when there are at least two and each has the expected
		// type; otherwise the inspector values stay.
		if(OptionalParams != null && OptionalParams.Length >= 2)
		{
			if(OptionalParams[0] is ItemsContainer)
			{
				ItemsContainer = (ItemsContainer)OptionalParams[0];
			}
			if(OptionalParams[1] is GUI3DObject)
			{
				SelectType = (GUI3DObject)OptionalParams[1];
			}
		}
	}
	protected override void OnActivePage()
	{
        
	}
	
	protected override void OnRefreshAssets()
	{
		SetIcon();
	}

	protected override void OnInactivePage()
	{
		SetIcon();
	}

	private void SetIcon()
	{
		if (Item == null || !MonoBehaviorSingletonCreate<Shop>.IsAvailable())
		{
			return;
		}

		if (Icon != null)
		{
			ItemInfo itemEquip = null;
			// Any tag other than the six listed leaves itemEquip null, so the entry's own item is
			// shown.
			switch (Item.Tag)
			{
                case "Jetpack":
                    itemEquip = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentJetpack();
                    break;
                case "Snowboard":
                    itemEquip = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowboard();
                    break;
                case "Hat":
                    itemEquip = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentHat();
                    break;
                case "Scarf":
                    itemEquip = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentScarf();
                    break;
                case "Snowmobile":
                    itemEquip = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowmobile();
                    break;
                case "AirMount":
					itemEquip = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentAirMount();
				  	break;
			
			}

            if (itemEquip == null)
            {
                itemEquip = Item;
            }

            GUI3DSkinType skinType;

            // HD is used only when HD icons are enabled and both the HD group and the HD name are
            // non-empty.
            bool useHDVersion = QualityManager.HasHDIcons() && 
                               (itemEquip.HdPictureGroup != null && itemEquip.HdPictureGroup != string.Empty)
                               && (itemEquip.HdPictureName != null && itemEquip.HdPictureName != string.Empty);

            if (useHDVersion)
            {
                skinType = GUI3DGlobalParameters.Instance.GetSkinType(itemEquip.HdPictureGroup, itemEquip.HdPictureName);
                GUI3DSkinType sdGUItype = GUI3DGlobalParameters.Instance.GetSkinType(itemEquip.PictureGroup, itemEquip.PictureName);
                // The SD skin type is passed alongside the HD one when loading the HD material.
                GUI3DGlobalParameters.Instance.LoadHDMaterial(skinType, sdGUItype , false);
            }
            else
            {
                skinType = GUI3DGlobalParameters.Instance.GetSkinType(itemEquip.PictureGroup, itemEquip.PictureName);
            }
			
			// Icon changes are applied only when the skin differs, so repeated refreshes leave the
			// icon untouched.
			if ( Icon.Skin != skinType )
			{
				// The outgoing skin's volatile texture is cleared before the icon switches to the
				// new skin.
				if( Icon.Skin != GUI3DSkinType.None )
				{
					GUI3DSkin last = GUI3DGlobalParameters.Instance.GetSkin(Icon.Skin);
					if( last.IsVolatile )
					{
						GUI3DGlobalParameters.Instance.ClearVolatileTexture(last);
					}
				}

				Icon.InvertHorizontalUV = itemEquip.InvertH;

				Vector3 loc = iconPosition;
				loc.x += itemEquip.OffsetX;
				loc.y += itemEquip.OffsetY;

				Icon.transform.localPosition = loc;
				// Scale is a percentage: 50 gives a local scale of 0.5, and 0 keeps the current
				// scale.
				if(itemEquip.Scale != 0.0f)
				{
					Icon.transform.localScale = Vector3.one * (itemEquip.Scale / 100.0f);
				}
				Icon.ObjectSize = Vector2.zero;

				Icon.RefreshMaterial(skinType);
			}
		}
	}
}
