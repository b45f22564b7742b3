/*
 * Runs a next or previous page button for a ShopPageSlider. A release moves CurrentPage by one in
 * the button's direction. While the slider is dragging, or is already at the end the button points
 * toward, the button is hidden and its CheckEvents is off. The release handler is attached in
 * OnEnable and detached in OnDisable, and the button's state is forced once on enable and
 * rechecked every tenth frame after that.
 */
using UnityEngine;

public class TurnPageButton : MonoBehaviour
{
	public TurnPage Turn = TurnPage.Next;
	public ShopPageSlider PageSlider=null;
	
    public enum TurnPage
    {
        Next,
        Prev
    }

	GUI3DButton button=null;
	void OnEnable()
	{
		if (button == null) 
		{
			button = (GUI3DButton)GetComponent ("GUI3DButton");
		}
		button.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(OnRelease);
		Refresh (true);
	}
	
	void OnDisable()
	{
		if (button == null) 
		{
			button = (GUI3DButton)GetComponent ("GUI3DButton");
		}
		// Removing a fresh delegate still detaches the handler, because delegate equality compares
		// target and method, so it matches the one added in OnEnable.
		button.ReleaseEvent -= new GUI3DInteractiveObject.OnReleaseEvent(OnRelease);
	}
	
	void OnRelease (GUI3DOnReleaseEvent evt)
	{
		if (PageSlider != null)
		{
			if (Turn == TurnPage.Next)
			{
				PageSlider.CurrentPage += 1;
			}
			else
			{
				PageSlider.CurrentPage -= 1;
			}
		}
	}
	
    void Update()
    {
		if (Time.frameCount % 10 == 0) 
		{
			Refresh();
		}
    }
	
	void Refresh ()
	{
		Refresh (false);
	}
	
	/// <summary>
	/// With force false, each property is written only when it differs from the wanted value; with
	/// force true it is always written. For example, a Next button on the last page gets
	/// CheckEvents false and its renderer hidden.
	/// </summary>
	void Refresh (bool force)
	{
		if (button != null && button.renderer != null && PageSlider != null) 
		{
			if (PageSlider.IsDragging()) 
			{
				if (button.CheckEvents != false || force) 
				{
					button.CheckEvents = false;
				}
				if (button.renderer.enabled != false || force) {
					button.renderer.enabled = false;
				}
			} 
			else 
			{
				if (Turn == TurnPage.Next) 
				{
					if (PageSlider.IsLastPage ()) 
					{
						if (button.CheckEvents != false || force) 
						{
							button.CheckEvents = false;
						}
						if (button.renderer.enabled != false || force) {
							button.renderer.enabled = false;
						}
					} 
					else 
					{
						if (button.CheckEvents != true || force) 
						{
							button.CheckEvents = true;
						}
						if (button.renderer.enabled != true || force) {
							button.renderer.enabled = true;
						}
					}
				} 
				else 
				{
					if (PageSlider.IsFirstPage ()) 
					{
						if (button.CheckEvents != false || force) 
						{
							button.CheckEvents = false;
						}
						if (button.renderer.enabled != false || force) {
							button.renderer.enabled = false;
						}
					} 
					else 
					{
						if (button.CheckEvents != true || force) 
						{
							button.CheckEvents = true;
						}
						if (button.renderer.enabled != true || force) {
							button.renderer.enabled = true;
						}
					}
				}
			}
		}
	}
}
