/*
 * Draws one bullet per page of a page slider and gives the current page's bullet its own skin.
 * Bullets are created lazily and centered on the object. They are rebuilt only when the slider's
 * refresh event reports a changed page count, while page changes, shop refreshes and enabling only
 * reskin them.
 */
using UnityEngine;

public class VersusPendingMatchesListPageCounter : MonoBehaviour {

	private const string SKIN_GROUP = "Objects";
	private const string CURRENT_PAGE_SKIN = "Current_Page";
	private const string OTHER_PAGE_SKIN = "Other_Page";
	
	public VersusPendingMatchesListPageSlider PageSlider;
	/// <summary>
	/// When false, Refresh does nothing unless the slider has more than one page.
	/// </summary>
	public bool ShowWhenOnePage = false;
	
	private GUI3DObject[] pages = null;
	
	private GUI3DSkinType currentPageSkin;
	private GUI3DSkinType otherPageSkin;
	private int lastPagesCount = 0;
	
	public float SpaceBetweenBullets = 50;
	
	private void Awake() 
	{
		this.currentPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, CURRENT_PAGE_SKIN);
		this.otherPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, OTHER_PAGE_SKIN);
		if (this.PageSlider != null) 
		{
			// Subscribed once for the object's lifetime, whereas the page change and shop
			// listeners follow OnEnable and OnDisable.
			this.PageSlider.RefreshEvent += OnRefresh;
		}
	}
	//------------------------------------------------------

	private void Start () 
	{
		this.Refresh();
	}
	//------------------------------------------------------

	private void OnEnable() 
	{
		Shop shop = Shop.Instance;
		if (shop != null) 
		{
			shop.AddRefreshEventListener(this.Refresh);
		}
		if (this.PageSlider != null) 
		{	
			this.PageSlider.PageChangeEvent += OnPageChange;
		}
		this.Refresh();
	}
	//------------------------------------------------------
	
	private void OnDisable() 
	{
		Shop shop = Shop.Instance;
		if (shop != null) 
		{
			shop.RemoveRefreshEventListener(this.Refresh);
		}
		if (this.PageSlider != null) 
		{	
			this.PageSlider.PageChangeEvent -= OnPageChange;
		}
	}
	//------------------------------------------------------
	
	private void Refresh() 
	{
		if (this.PageSlider != null) 
		{
			if (this.ShowWhenOnePage || this.PageSlider.PagesCount > 1) 
			{
				// CreatePagesCounter can leave pages null when the slider has no pages, which is
				// why the second check is needed.
				if (this.pages == null) 
				{
					this.CreatePagesCounter();
				}
				if (this.pages != null) 
				{
					for (int a = 0; a < this.pages.Length; a++) 
					{
						if (a == this.PageSlider.CurrentPage) 
						{
							// Materials are swapped only when the skin differs, so repeated
							// refreshes on the same page do no work.
							if (this.pages[a].Skin != this.currentPageSkin) 
							{
								this.pages[a].RefreshMaterial(this.currentPageSkin);
							}
						}
						else 
						{
							if (this.pages[a].Skin != this.otherPageSkin) 
							{
								this.pages[a].RefreshMaterial(this.otherPageSkin);
							}					
						}
					}
				}
			}
		}
	}
	//------------------------------------------------------

	private void RefreshItems() 
	{	
		// PageSlider is not null-checked here, because this runs only from OnRefresh, which is
		// subscribed only when PageSlider is set.
		if (this.pages != null && this.lastPagesCount != this.PageSlider.PagesCount) 
		{
			foreach(GUI3DObject b in this.pages) 
			{
				GameObject.Destroy(b.gameObject);
			}
			// Refresh then builds a new set, unless the new count fails its page check, which
			// leaves no bullets.
			this.pages = null;
		}
		this.Refresh();
	}
	//------------------------------------------------------

	private void CreatePagesCounter()	
	{
		if (this.PageSlider != null && this.pages == null &&  this.PageSlider.PagesCount > 0) 
		{
			int pagesCount = this.PageSlider.PagesCount;
			float firstOffset = 0;
			this.lastPagesCount = this.PageSlider.PagesCount;
			
			this.pages = new GUI3DObject[pagesCount];
			
			// Both branches give -(n-1)*s/2. With n=4 and s=50 the first offset is -75, so bullets
			// sit at -75, -25, 25 and 75; with n=3 they sit at -50, 0 and 50.
			if (pagesCount%2 == 0) 
			{
				firstOffset = -(pagesCount*SpaceBetweenBullets-SpaceBetweenBullets)/2;
			}
			else 
			{	
				firstOffset = (-Mathf.Floor(pagesCount/2f))*SpaceBetweenBullets;
			}
			
			for (int a = 0; a < pagesCount; a++) 
			{
				// Each bullet starts with the other-page skin, and the Refresh that called this
				// then gives the current page its skin.
				GUI3DObject bullet = GUI3DFactory.CreateGUI3DObject(this.gameObject, SKIN_GROUP, OTHER_PAGE_SKIN);

				Vector3 pos = bullet.transform.localPosition;
				pos.x = firstOffset + a*SpaceBetweenBullets;
				bullet.transform.localPosition = pos;
				this.pages[a] = bullet;
			}
		}
	}
	//------------------------------------------------------
	private void OnRefresh(GUI3DOnPageSliderRefresh evt) 
	{
		this.RefreshItems();
	}
	//------------------------------------------------------
	
	private void OnPageChange(GUI3DOnPageChange evt) 
	{
		this.Refresh();
	}
}
