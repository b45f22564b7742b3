using UnityEngine;

/// <summary>
/// A view of one data item in a pooled page slider. The slider reuses views: each time it binds
/// one it calls Create with the item, then Refresh, then ActivePage while the page is shown and
/// InactivePage when it is left.
/// </summary>
public class GUI3DPooledPageSliderItem<TItem, TPage> : MonoBehaviour where TPage : GUI3DPooledPage<TItem, TPage>
{
	private TItem item;
	private object[] optionalParams;
	private GUI3DPooledPageSlider<TItem, TPage> pageSlider;

	public TItem Item
	{
		get { return item; }
	}

	/// <summary>
	/// The extra values given with the item to AddItem.
	/// </summary>
	public object[] OptionalParams
	{
		get { return optionalParams; }
	}

	public GUI3DPooledPageSlider<TItem, TPage> PageSlider
	{
		get { return pageSlider; }
	}

	public string Tag { get; set; }

	protected virtual void Awake()
	{
	}

	public virtual void OnEnable()
	{
	}

	public virtual void Create(TItem item, object[] optionalParams, GUI3DPooledPageSlider<TItem, TPage> pageSlider)
	{
		this.item = item;
		this.optionalParams = optionalParams;
		this.pageSlider = pageSlider;
	}

	/// <summary>
	/// Shows the item's current data.
	/// </summary>
	public virtual void Refresh()
	{
	}

	/// <summary>
	/// The page of this view is now the one shown.
	/// </summary>
	public virtual void ActivePage()
	{
		OnActivePage();
		OnRefreshAssets();
	}

	/// <summary>
	/// The page of this view is no longer the one shown.
	/// </summary>
	public virtual void InactivePage()
	{
		OnInactivePage();
	}

	protected virtual void OnActivePage()
	{
	}

	protected virtual void OnInactivePage()
	{
	}

	/// <summary>
	/// Loads what the view shows for its item (icons...), when its page is shown.
	/// </summary>
	protected virtual void OnRefreshAssets()
	{
	}
}
