/*
 * Draws a row of page bullets for the friend slider and marks the current page. Refresh builds the
 * bullets lazily and recolors them; it runs on Start, on enable, on page change and on shop
 * refresh. When the slider reports a refresh with a different page count, all bullets are
 * destroyed and then built again. With a single page, no bullets are built unless ShowWhenOnePage
 * is set, and with no pages none are built at all.
 */
using UnityEngine;

public class VersusMultiplayerSelectFriendPageCounter : MonoBehaviour
{
	private const string SKIN_GROUP = "Objects";
	private const string CURRENT_PAGE_SKIN = "Current_Page";
	private const string OTHER_PAGE_SKIN = "Other_Page";
	
	public VersusMultiplayerSelectFriendPageSlider PageSlider;
	// Show the counter even when the list has only one page
	public bool ShowWhenOnePage = false;
	
	private GUI3DObject[] pages;
	private GUI3DSkinType currentPageSkin;
	private GUI3DSkinType otherPageSkin;
	/// <summary>
	/// Page count the bullets were built for; RefreshItems compares it with the slider to decide
	/// when to rebuild.
	/// </summary>
	private int lastPagesCount;

	public float SpaceBetweenBullets = 50;
	
	private void Awake()
	{
		currentPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, CURRENT_PAGE_SKIN);
		otherPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, OTHER_PAGE_SKIN);

		if(PageSlider != null)
		{
			PageSlider.RefreshEvent += OnRefresh;
		}
	}
	
	private void Start()
	{
		Refresh();
	}
	
	private void OnEnable()
	{
		Shop shop = MonoBehaviorSingletonCreate<Shop>.Instance;
		if(shop != null)
		{
			shop.AddRefreshEventListener(Refresh);
		}
		
		if(PageSlider != null)
		{
			PageSlider.PageChangeEvent += OnPageChange;
		}
		
		Refresh();
	}
	
	private void OnDisable()
	{
		Shop shop = MonoBehaviorSingletonCreate<Shop>.Instance;
		if(shop != null)
		{
			shop.RemoveRefreshEventListener(Refresh);
		}
		
		if(PageSlider != null)
		{
			PageSlider.PageChangeEvent -= OnPageChange;
		}	
	}
	
	private void Refresh()
	{
		if(PageSlider != null)
		{
			if(ShowWhenOnePage || PageSlider.PagesCount > 1)
			{
				if(pages == null)
				{
					CreatePagesCounter();
				}
				
				if(pages != null)
				{
					for(int i = 0; i < pages.Length; i++)
					{
						// Only bullets whose skin differs are re-skinned; turning from page 0 to
						// page 1 changes just those two bullets.
						if(i == PageSlider.CurrentPage)
						{
							if(pages[i].Skin != currentPageSkin)
							{
								pages[i].RefreshMaterial(currentPageSkin);
							}
						}
						else
						{
							if(pages[i].Skin != otherPageSkin)
							{
								pages[i].RefreshMaterial(otherPageSkin);
							}
						}
					}
				}
			}
		}
	}
	
	private void RefreshItems()
	{
		// If the pages count has changed, we destroys all
		if(pages != null && lastPagesCount != PageSlider.PagesCount)
		{
			foreach(GUI3DObject page in pages)
			{
				Destroy(page.gameObject);
			}

			pages = null;
		}
		Refresh();
	}
	
	private void CreatePagesCounter()
	{
		if(PageSlider != null && pages == null && PageSlider.PagesCount > 0)
		{
			int count = PageSlider.PagesCount;
			float startX = 0f;
			
			lastPagesCount = PageSlider.PagesCount;
			pages = new GUI3DObject[count];
			// Centers the row on x = 0: four bullets at spacing 50 start at -(200 - 50) / 2 = -75,
			// giving -75, -25, 25, 75; three start at -floor(1.5) * 50 = -50, giving -50, 0, 50.
			if(count % 2 == 0) {
				startX = -(count * SpaceBetweenBullets - SpaceBetweenBullets) / 2;
			} else {
				startX = -Mathf.Floor(count/2.0f) * SpaceBetweenBullets;
			}
			for(int i = 0; i < count; i++)
			{
				// Every bullet starts with the other-page skin, and Refresh then gives the current
				// page its own skin.
				GUI3DObject page = GUI3DFactory.CreateGUI3DObject(gameObject, SKIN_GROUP, OTHER_PAGE_SKIN);
				Vector3 positionPage = page.transform.localPosition;
				positionPage.x = startX + i * SpaceBetweenBullets;
				page.transform.localPosition = positionPage;
				pages[i] = page;
			}
		}
	}
	
	private void OnRefresh(GUI3DOnPageSliderRefresh evt)
	{
		RefreshItems();
	}
	
	private void OnPageChange(GUI3DOnPageChange evt)
	{
		Refresh();
	}
}
