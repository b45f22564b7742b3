/*
 * On GUI3D init, adds each enabled shop item of Type to the sibling ShopPageSlider, passing
 * ItemsContainer and SelectType to every entry. The container is hidden whenever this component is
 * enabled.
 */
using UnityEngine;

public class FilterTypePopulatePageSlider : MonoBehaviour, IGUI3DInit
{
	public GUI3DObject ItemsContainer = null;
	public GUI3DObject SelectType = null;
	public string Type;
    public GUI3DTransition transition;
    public Vector3 ItemScale = Vector3.one;

	private ShopPageSlider pageSlider = null;
	private Shop shop = null;
	private string[] tags;

	public void GUI3DInit()
	{
		shop = MonoBehaviorSingletonCreate<Shop>.Instance;
		Populate();
	}


    private void OnEnable()
    {
        ItemsContainer.SetVisible(false);
    }

    public void GUI3DDestroy()
	{
		if(shop != null)
		{
			shop.ClearListeners();
		}
	}

	public void Populate()
	{
		pageSlider =  GetComponent<ShopPageSlider>();

		// A null result adds nothing to the slider.
		ItemInfo[] items = MonoBehaviorSingletonCreate<Shop>.Instance.GetItemsByType(Type);
		if(items != null)
		{
			for(int i = 0; i < items.Length; i++)
			{
				ItemInfo iteminfo = items[i];
                if (iteminfo.Enabled)
                { 
				    // The order matters: FilterTypeSelectItem reads index 0 as the container and
				    // index 1 as the type selector.
				    pageSlider.AddItem(iteminfo, new object[]{ItemsContainer, SelectType});
				}
			}
		}
	}
}
