/*
 * A GUI3DObject that, if its ShopPageSlider is not assigned, finds it on the same GameObject after
 * base initialisation.
 */
using UnityEngine;

public class ItemsContainer : GUI3DObject
{
	public ShopPageSlider ShopPageSlider = null;

	protected override void Awake()
	{
		base.Awake();
		if (ShopPageSlider == null)
		{
			ShopPageSlider = this.GetComponent<ShopPageSlider>();
		}
	}
}
