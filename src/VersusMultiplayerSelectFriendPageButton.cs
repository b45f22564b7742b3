/*
 * Next or previous page button for the friend slider. A release drops queued picture downloads and
 * then moves CurrentPage by one. Every frame the button hides and disables itself while the slider
 * is dragged, or when it is already on the last page (Next) or the first page (Prev).
 */
using UnityEngine;

public class VersusMultiplayerSelectFriendPageButton : MonoBehaviour
{
	public enum TurnPage {Next, Prev};
	public TurnPage Turn = TurnPage.Next;
	public VersusMultiplayerSelectFriendPageSlider PageSlider;
	
	private GUI3DButton button;
	
	private void OnEnable()
	{
		if(button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		
		// Subscribed here and removed in OnDisable, so only an enabled button turns pages; the
		// forced Refresh sets its state at once instead of waiting for Update.
		button.ReleaseEvent += OnRelease;
		
		Refresh(true);
	}
	
	private void OnDisable()
	{
		if(button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		
		button.ReleaseEvent -= OnRelease;
	}
	
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		if(PageSlider != null)
		{
			// Queued downloads belong to the page being left, so they are dropped before the page
			// changes; those already in flight still finish.
			PageSlider.ClearQueue();

			if(Turn == TurnPage.Next)
			{
				PageSlider.CurrentPage++;
			}
			else
			{
				PageSlider.CurrentPage--;
			}
		}
	}
	
	private void Update()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		Refresh(false);
	}
	
	public void Refresh(bool force)
	{
		// Without force, each property is written only when it differs from the wanted value, so
		// the per-frame call writes nothing once settled; with force, both are written regardless.
		if(button != null && button.renderer != null && PageSlider != null)
		{
			if(PageSlider.IsDragging())
			{
				if(button.CheckEvents || force)
				{
					button.CheckEvents = false;
				}

				if(button.renderer.enabled || force)
				{
					button.renderer.enabled = false;
				}
			}
			else
			{
				if(Turn == TurnPage.Next)
				{
					if(PageSlider.IsLastPage())
					{
						if(button.CheckEvents || force)
						{
							button.CheckEvents = false;
						}
						
						if(button.renderer.enabled || force)
						{
							button.renderer.enabled = false;
						}
					}
					else
					{
						if(!button.CheckEvents || force)
						{
							button.CheckEvents = true;
						}
						
						if(!button.renderer.enabled || force)
						{
							button.renderer.enabled = true;
						}
					}
				}
				else
				{
					if(PageSlider.IsFirstPage())
					{
						if(button.CheckEvents || force)
						{
							button.CheckEvents = false;
						}
						
						if(button.renderer.enabled || force)
						{
							button.renderer.enabled = false;
						}
					}
					else
					{
						if(!button.CheckEvents || force)
						{
							button.CheckEvents = true;
						}
						
						if(!button.renderer.enabled || force)
						{
							button.renderer.enabled = true;
						}
					}
				}
			}
		}
	}
}
