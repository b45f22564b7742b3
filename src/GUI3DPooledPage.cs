using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One page of a pooled page slider: the item views it holds. The slider keeps two pages and
/// binds them to the data of the page shown (and of the page sliding away).
/// </summary>
public class GUI3DPooledPage<TItem, TPage> : MonoBehaviour where TPage : GUI3DPooledPage<TItem, TPage>
{
	/// <summary>
	/// The views of this page, one a slot.
	/// </summary>
	public List<GUI3DPooledPageSliderItem<TItem, TPage>> Items = new List<GUI3DPooledPageSliderItem<TItem, TPage>>();

	/// <summary>
	/// The page number the views show, -1 for none.
	/// </summary>
	public int PageIndex = -1;
}
