/*
 * Draws one bullet per page of a ShopPageSlider, laid out in a row centred on this object, and
 * gives the bullet for the current page a different skin from the rest. Refresh builds the bullets
 * through CreatePagesCounter the first time it runs, then restyles them on every page change or
 * shop refresh. When the slider reports a refresh and the page count has changed, RefreshItems
 * destroys the bullets so that the next Refresh rebuilds them at the new count. The pages array
 * and lastPagesCount are the shared state. Pages stays null until a slider has at least one page,
 * and lastPagesCount records the count the bullets were built for.
 */
using UnityEngine;

public class PageCounter : MonoBehaviour
{
    private const string SKIN_GROUP = "Objects";
    private const string CURRENT_PAGE_SKIN = "Current_Page";
    private const string OTHER_PAGE_SKIN = "Other_Page";

    public ShopPageSlider PageSlider;
    /// <summary>
    /// Local x distance between the centres of neighbouring bullets.
    /// </summary>
    public float SpaceBetweenBullets = 50f;
    /// <summary>
    /// When false, bullets are neither built nor restyled while the slider has one page or fewer.
    /// </summary>
    public bool ShowWhenOnePage;

    /// <summary>
    /// One bullet per page, left to right; the array index is compared directly against
    /// PageSlider.CurrentPage.
    /// </summary>
    private GUI3DObject[] pages;
    private GUI3DSkinType currentPageSkin;
    private GUI3DSkinType otherPageSkin;
    /// <summary>
    /// Page count at the time the bullets were built; RefreshItems compares it to decide whether to
    /// rebuild.
    /// </summary>
    private int lastPagesCount;

    void Awake()
    {

        // Both skins are looked up once here; Refresh compares each bullet's Skin against these
        // references so a material is only reapplied when it actually changes.
        currentPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, CURRENT_PAGE_SKIN);
        otherPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, OTHER_PAGE_SKIN);

        if (PageSlider != null)
        {
            // The slider's refresh event goes to RefreshItems, which may rebuild the bullets,
            // while page changes only restyle them. This subscription is made in Awake, so it
            // stays attached while the object is disabled.
            PageSlider.RefreshEvent += new GUI3DPooledPageSlider<ItemInfo, ShopPage>.OnPageSliderRefresh(OnRefresh);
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
            // Shop refresh and page change listeners are added here and removed in OnDisable, so a
            // disabled counter is not restyled.
            shop.AddRefreshEventListener(Refresh);
        }

        if (PageSlider != null)
        {
            PageSlider.PageChangeEvent += new GUI3DPooledPageSlider<ItemInfo, ShopPage>.OnPageChange(OnPageChange);
        }

        Refresh();
    }

    void OnDestroy()
    {
        if (Shop.Instance)
        {
            Destroy(Shop.Instance.gameObject);
        }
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

    private void Refresh()
    {
        if (PageSlider != null)
        {
            // With ShowWhenOnePage false and a single page, nothing is built or restyled.
            if (ShowWhenOnePage || PageSlider.PagesCount > 1)
            {
                if (pages == null)
                {
                    CreatePagesCounter();
                }

                // CreatePagesCounter leaves pages null when the slider has zero pages, so this
                // must be checked again.
                if(pages!= null)
                {
                    for (int i = 0; i < pages.Length; i++)
                    {
                        // Example: with 3 bullets and CurrentPage 1, bullet 1 gets the current
                        // skin and bullets 0 and 2 get the other skin.
                        if (i == PageSlider.CurrentPage)
                        {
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
        // Bullets are destroyed only when the page count differs from the count they were built
        // for. With the same count, the existing bullets are kept and just restyled.
        if (pages != null && lastPagesCount != PageSlider.PagesCount)
        {
            foreach (GUI3DObject page in pages)
            {
                Destroy(page.gameObject);
            }
            // Clearing the array makes the following Refresh call CreatePagesCounter again.
            pages = null;
        }

        Refresh();
    }

    private void CreatePagesCounter()
    {
        if (PageSlider != null && pages == null && PageSlider.PagesCount > 0)
        {
            int pagesCount = PageSlider.PagesCount;
            float posMedian = 0;
            lastPagesCount = PageSlider.PagesCount;
            pages = new GUI3DObject[pagesCount];

            // Both branches give the leftmost x as -(n-1)*space/2. Example with space 50: 4 pages
            // give -75, so bullets sit at -75, -25, 25, 75. 3 pages give -floor(1.5)*50 = -50, so
            // bullets sit at -50, 0, 50.
            if (pagesCount % 2 == 0)
            {
                posMedian = -(pagesCount * SpaceBetweenBullets - SpaceBetweenBullets) / 2;
            }
            else
            {
                posMedian = -Mathf.Floor(pagesCount / 2f) * SpaceBetweenBullets;
            }

            for (int i = 0; i < pagesCount; i++)
            {
                // Each bullet is created under this object with the other-page skin; Refresh then
                // switches the current one.
                GUI3DObject page = GUI3DFactory.CreateGUI3DObject(gameObject, SKIN_GROUP, OTHER_PAGE_SKIN);
                Vector3 pos = page.transform.localPosition;
                // Only x is set; y and z keep the values the factory gave the new object.
                pos.x = posMedian + (i * SpaceBetweenBullets);
                page.transform.localPosition = pos;

                pages[i] = page;
            }
        }
    }

    #region Listeners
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
