/*
 * Draws a row of page bullets for a leaderboard page slider, with the current page's bullet in its
 * own skin. Bullets are built lazily on the first Refresh that has pages to show. They are rebuilt
 * when the slider raises its refresh event with a page count different from the one they were
 * built for. Page changes and shop refreshes re-skin the bullets, and Refresh also runs on start
 * and on every enable.
 */
using UnityEngine;

public class LeaderboardPageCounter : MonoBehaviour 
{
	#region Fields

	private const string SKIN_GROUP = "Objects";
	private const string CURRENT_PAGE_SKIN = "Current_Page";
	private const string OTHER_PAGE_SKIN = "Other_Page";

	public LeaderboardPageSlider PageSlider = null;
	public float SpaceBetweenBullets = 50f;

	public bool ShowWhenOnePage = false;

	private GUI3DObject[] pages = null;

	private GUI3DSkinType currentPageSkin;
	private GUI3DSkinType otherPageSkin;

	private int lastPagesCount = 0;

	#endregion

	#region MonoBehaviour API

	void Awake()
	{
		currentPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, CURRENT_PAGE_SKIN);
		otherPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, OTHER_PAGE_SKIN);

		if (PageSlider != null)
		{
			PageSlider.RefreshEvent += OnRefresh;
		}
	}

	void Start()
	{
		Refresh();
	}

	void OnEnable()
	{
		Shop shop = Shop.Instance;

		if (shop != null)
		{
			shop.AddRefreshEventListener(Refresh);
		}

		if (PageSlider != null)
		{
			PageSlider.PageChangeEvent += OnPageChange;
		}

		Refresh();
	}

	void OnDisable()
	{
		Shop shop = Shop.Instance;

		if (shop != null)
		{
			shop.RemoveRefreshEventListener(Refresh);
		}

		if (PageSlider != null)
		{
			PageSlider.PageChangeEvent -= OnPageChange;
		}
	}

	#endregion

	#region Methods

	private void Refresh()
	{
		if (PageSlider != null)
		{
			// With ShowWhenOnePage off, a single page shows no bullets.
			if (ShowWhenOnePage || PageSlider.PagesCount > 1)
			{
				if (pages == null)
				{
					CreatePagesCounter();
				}

				if (pages != null)
				{
					for (int i = 0; i < pages.Length; i++)
					{
						if (i == PageSlider.CurrentPage)
						{
							// A skin is reapplied only on bullets whose current skin differs.
							if (pages[i].Skin != currentPageSkin)
							{
								pages[i].RefreshMaterial(currentPageSkin);
							}
						}
						else
						{
							if (pages[i].Skin != otherPageSkin)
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
		// Create new Pool items if we need

		if (pages != null && lastPagesCount != PageSlider.PagesCount)
		{
			foreach (GUI3DObject ob in pages)
			{
				Object.Destroy(ob.gameObject);
			}

			pages = null;
		}

		Refresh();
	}

	private void CreatePagesCounter()
	{
		if (PageSlider != null)
		{
			// No bullets are built for zero pages, so pages stays null and Refresh skips its loop.
			if (pages == null && PageSlider.PagesCount > 0)
			{
				int max = PageSlider.PagesCount;
				float offset = 0f;

				lastPagesCount = PageSlider.PagesCount;
				pages = new GUI3DObject[max];

				// Centers the row on this object. Four pages at spacing 50 give offset -75 and
				// bullets at -75, -25, 25 and 75. Three pages give -50 and bullets at -50, 0 and
				// 50.
				if (max % 2 == 0)
				{
					offset = -(max * SpaceBetweenBullets - SpaceBetweenBullets) / 2f;
				}
				else
				{
					offset = -Mathf.Floor(((float) max) / 2f) * SpaceBetweenBullets;
				}

				for (int i = 0; i < max; i++)
				{
					GUI3DObject tmpGUIObject = GUI3DFactory.CreateGUI3DObject(gameObject, SKIN_GROUP, OTHER_PAGE_SKIN);
					Vector3 position = tmpGUIObject.transform.localPosition;

					position.x = offset + i * SpaceBetweenBullets;

					tmpGUIObject.transform.localPosition = position;

					pages[i] = tmpGUIObject;
				}
			}
		}
	}

	#endregion

	#region Events

	private void OnRefresh(GUI3DOnPageSliderRefresh evt)
	{
		RefreshItems();
	}

	private void OnPageChange(GUI3DOnPageChange evt)
	{
		Refresh();
	}

	#endregion
}
