using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of data items shown a page at a time (Columns x Rows items), paged forward and back by
/// CurrentPage. Only the views of the page shown exist: copies of ItemTemplate, kept and bound again
/// to other items as the page changes (the page left slides out over SlideTime seconds while the new
/// one slides in). Items added are shown from the next frame, or at once by Refresh; a filter tag
/// (SetFilter) and CustomFilterVisibility choose which of them are listed.
/// </summary>
public class GUI3DPooledPageSlider<TItem, TPage> : MonoBehaviour where TPage : GUI3DPooledPage<TItem, TPage>
{
	public delegate void OnPageChange(GUI3DOnPageChange evt);
	public delegate void OnPageSliderRefresh(GUI3DOnPageSliderRefresh evt);

	/// <summary>
	/// The view copied for each slot; keep it inactive in the scene.
	/// </summary>
	public GUI3DPooledPageSliderItem<TItem, TPage> ItemTemplate;
	public int Columns = 3;
	public int Rows = 2;
	public Vector2 ItemSpacing = new Vector2(200f, 200f);
	public float PageWidth = 1024f;
	public float SlideTime = 0.3f;

	public event OnPageChange PageChangeEvent;
	public event OnPageSliderRefresh RefreshEvent;

	private class Entry
	{
		public TItem Item;
		public string Tag;
		public object[] Params;
	}

	private readonly List<Entry> entries = new List<Entry>();
	private readonly List<Entry> visible = new List<Entry>();
	private string filter;
	private bool dirty;
	private int currentPage;
	private TPage shownPage;
	private TPage sparePage;
	private TPage leavingPage;
	private float slide;
	private float slideDirection;

	public int CurrentPage
	{
		get { return currentPage; }
		set
		{
			Build();
			int page = Clamp(value);
			if (page != currentPage)
			{
				int from = currentPage;
				currentPage = page;
				ShowPage(from);
				FirePageChange();
			}
		}
	}

	public int PagesCount
	{
		get
		{
			Build();
			return Count();
		}
	}

	private int ItemsPerPage
	{
		get { return Mathf.Max(1, Columns * Rows); }
	}

	public void AddItem(TItem item)
	{
		AddItem(item, null, null);
	}

	/// <summary>
	/// Adds an item with a tag that SetFilter can select.
	/// </summary>
	public void AddItem(TItem item, string tag)
	{
		AddItem(item, tag, null);
	}

	/// <summary>
	/// Adds an item with extra values its view reads as OptionalParams.
	/// </summary>
	public void AddItem(TItem item, object[] optionalParams)
	{
		AddItem(item, null, optionalParams);
	}

	private void AddItem(TItem item, string tag, object[] optionalParams)
	{
		Entry e = new Entry();
		e.Item = item;
		e.Tag = tag;
		e.Params = optionalParams;
		entries.Add(e);
		dirty = true;
	}

	public void Clear()
	{
		entries.Clear();
		dirty = true;
	}

	/// <summary>
	/// Lists only the items added with this tag (null or empty: all of them), from the first page.
	/// </summary>
	public void SetFilter(string tag)
	{
		filter = tag;
		Refresh(false);
	}

	public void Refresh()
	{
		Refresh(false);
	}

	/// <summary>
	/// Lists the items again and binds the page shown; keepPage stays on the current page (as far
	/// as there are pages), otherwise the first page is shown.
	/// </summary>
	public void Refresh(bool keepPage)
	{
		OnPreRefresh();
		dirty = false;
		visible.Clear();
		foreach (Entry e in entries)
		{
			if ((string.IsNullOrEmpty(filter) || e.Tag == filter) && CustomFilterVisibility(e.Item))
			{
				visible.Add(e);
			}
		}
		int from = currentPage;
		currentPage = Clamp(keepPage ? currentPage : 0);
		EndSlide();
		if (shownPage != null)
		{
			Unbind(shownPage);
		}
		if (visible.Count > 0)
		{
			if (shownPage == null)
			{
				shownPage = CreatePage();
			}
			Bind(shownPage, currentPage);
			shownPage.transform.localPosition = Vector3.zero;
		}
		OnRefresh();
		if (RefreshEvent != null)
		{
			RefreshEvent(new GUI3DOnPageSliderRefresh());
		}
		if (from != currentPage)
		{
			FirePageChange();
		}
	}

	/// <summary>
	/// Lists the items again, staying on the current page.
	/// </summary>
	public void RefreshItemsList()
	{
		Refresh(true);
	}

	/// <summary>
	/// Redraws the view of item if it is on the page shown.
	/// </summary>
	public void RefreshItem(TItem item)
	{
		GUI3DPooledPageSliderItem<TItem, TPage> view = GetItemGuiObject(item);
		if (view != null)
		{
			view.Refresh();
		}
	}

	/// <summary>
	/// The page the item is listed on, -1 when it is not listed.
	/// </summary>
	public int GetItemPageNumber(TItem item)
	{
		Build();
		for (int i = 0; i < visible.Count; i++)
		{
			if (EqualityComparer<TItem>.Default.Equals(visible[i].Item, item))
			{
				return i / ItemsPerPage;
			}
		}
		return -1;
	}

	/// <summary>
	/// The view showing the item on the page shown, or null.
	/// </summary>
	public GUI3DPooledPageSliderItem<TItem, TPage> GetItemGuiObject(TItem item)
	{
		Build();
		if (shownPage != null)
		{
			foreach (GUI3DPooledPageSliderItem<TItem, TPage> view in shownPage.Items)
			{
				if (view.gameObject.activeSelf && EqualityComparer<TItem>.Default.Equals(view.Item, item))
				{
					return view;
				}
			}
		}
		return null;
	}

	public bool IsFirstPage()
	{
		return currentPage <= 0;
	}

	public bool IsLastPage()
	{
		return currentPage >= PagesCount - 1;
	}

	/// <summary>
	/// True while the pages slide.
	/// </summary>
	public bool IsDragging()
	{
		return leavingPage != null;
	}

	/// <summary>
	/// Called before each refresh.
	/// </summary>
	public virtual void OnPreRefresh()
	{
	}

	/// <summary>
	/// Called after each refresh, before RefreshEvent.
	/// </summary>
	public virtual void OnRefresh()
	{
	}

	/// <summary>
	/// Whether an item passing the tag filter is listed.
	/// </summary>
	protected virtual bool CustomFilterVisibility(TItem item)
	{
		return true;
	}

	private void Update()
	{
		Build();
		if (leavingPage != null)
		{
			float dt = MonoBehaviorSingleton<GUI3DManager>.IsAvailable() ? MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime : Time.deltaTime;
			slide = SlideTime > 0f ? slide + dt / SlideTime : 1f;
			if (slide >= 1f)
			{
				EndSlide();
			}
			else
			{
				shownPage.transform.localPosition = new Vector3(slideDirection * PageWidth * (1f - slide), 0f, 0f);
				leavingPage.transform.localPosition = new Vector3(-slideDirection * PageWidth * slide, 0f, 0f);
			}
		}
	}

	private void Build()
	{
		if (dirty)
		{
			Refresh(true);
		}
	}

	private int Count()
	{
		return (visible.Count + ItemsPerPage - 1) / ItemsPerPage;
	}

	private int Clamp(int page)
	{
		return Mathf.Max(0, Mathf.Min(page, Count() - 1));
	}

	private void ShowPage(int from)
	{
		EndSlide();
		if (shownPage == null)
		{
			return;
		}
		// The page shown slides away and the spare one comes in with the new items.
		leavingPage = shownPage;
		Leave(leavingPage);
		shownPage = sparePage != null ? sparePage : CreatePage();
		sparePage = leavingPage;
		Bind(shownPage, currentPage);
		slide = 0f;
		slideDirection = currentPage > from ? 1f : -1f;
		shownPage.transform.localPosition = new Vector3(slideDirection * PageWidth, 0f, 0f);
	}

	private void EndSlide()
	{
		if (leavingPage != null)
		{
			Unbind(leavingPage);
			leavingPage.gameObject.SetActive(false);
			leavingPage = null;
			if (shownPage != null)
			{
				shownPage.transform.localPosition = Vector3.zero;
			}
		}
	}

	private TPage CreatePage()
	{
		GameObject go = new GameObject("Page");
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		TPage page = go.AddComponent<TPage>();
		for (int s = 0; s < ItemsPerPage; s++)
		{
			GUI3DPooledPageSliderItem<TItem, TPage> view = Instantiate(ItemTemplate);
			view.gameObject.SetActive(false);
			view.transform.parent = go.transform;
			int col = s % Columns;
			int row = s / Columns;
			view.transform.localPosition = new Vector3((col - (Columns - 1) * 0.5f) * ItemSpacing.x, -(row - (Rows - 1) * 0.5f) * ItemSpacing.y, 0f);
			page.Items.Add(view);
		}
		return page;
	}

	private void Bind(TPage page, int pageIndex)
	{
		page.gameObject.SetActive(true);
		page.PageIndex = pageIndex;
		for (int s = 0; s < page.Items.Count; s++)
		{
			GUI3DPooledPageSliderItem<TItem, TPage> view = page.Items[s];
			int index = pageIndex * ItemsPerPage + s;
			if (index < visible.Count)
			{
				view.Create(visible[index].Item, visible[index].Params, this);
				view.gameObject.SetActive(true);
				view.Refresh();
				view.ActivePage();
			}
			else
			{
				view.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Tells the views of a page that it is no longer shown.
	/// </summary>
	private void Leave(TPage page)
	{
		if (page.PageIndex >= 0)
		{
			page.PageIndex = -1;
			foreach (GUI3DPooledPageSliderItem<TItem, TPage> view in page.Items)
			{
				if (view.gameObject.activeSelf)
				{
					view.InactivePage();
				}
			}
		}
	}

	private void Unbind(TPage page)
	{
		Leave(page);
		foreach (GUI3DPooledPageSliderItem<TItem, TPage> view in page.Items)
		{
			view.gameObject.SetActive(false);
		}
	}

	private void FirePageChange()
	{
		if (PageChangeEvent != null)
		{
			PageChangeEvent(new GUI3DOnPageChange());
		}
	}
}
