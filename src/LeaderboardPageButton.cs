/*
 * Page-turn button for the leaderboard slider: a release moves the slider one page forward or
 * back. Each frame the button hides and stops taking input while the slider is being dragged or
 * already sits at the end it would turn toward.
 */
using UnityEngine;

public class LeaderboardPageButton : MonoBehaviour
{
	public enum TurnPage
	{
		Next,
		Prev
	}
	
	public TurnPage Turn;
	public LeaderboardPageSlider PageSlider;
	
	private GUI3DButton button;
	
	void OnEnable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		
        // Subscribed on each enable and removed in OnDisable, so the handler is attached once per
        // enabled spell.
        button.ReleaseEvent += OnRelease;
		
		Refresh(true);
	}

	private void TouchEvent()
	{
		Debug.Log("手指滑动 ： " + Turn);	
		// Feeds a swipe into the same handler as a tap.
		OnRelease(new GUI3DOnReleaseEvent());
	}
	
	void OnDisable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		
        button.ReleaseEvent -= OnRelease;
		if (Turn == TurnPage.Next)
		{
			TouchControl.SlideRightEvent -= TouchEvent;
		}
		else if (Turn == TurnPage.Prev)
		{
			TouchControl.SlideLeftEvent -= TouchEvent;
		}
	}
	
	void OnRelease(GUI3DOnReleaseEvent evt)
    {
		if (PageSlider != null)
		{
			PageSlider.ClearQueue();
			
			if (Turn == TurnPage.Next)
			{
				PageSlider.CurrentPage++;
			}
			else
			{
				PageSlider.CurrentPage--;
			}
		}
	}
	
	void Update()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		Refresh(false);
	}
	
	public void Refresh(bool force)
	{
		// Writes happen only when the state differs unless force is set; force is used on enable
		// and by LeaderboardGUI after a rebuild, to push the state regardless.
		if (button != null && button.renderer != null && PageSlider != null)
		{
			if (PageSlider.IsDragging()){
				if (button.CheckEvents || force)
				{
					button.CheckEvents = false;
				}
				
				if (button.renderer.enabled || force)
				{
					button.renderer.enabled = false;
				}
			}
			else if (Turn == TurnPage.Next)
			{
				if (PageSlider.IsLastPage())
				{
					if (button.CheckEvents || force)
					{
						button.CheckEvents = false;
					}
					
					if (button.renderer.enabled || force)
					{
						button.renderer.enabled = false;
					}
				}
				else
				{
					if (!button.CheckEvents || force)
					{
						button.CheckEvents = true;
					}
					
					if (!button.renderer.enabled || force)
					{
						button.renderer.enabled = true;
					}
				}
			}
			else if (PageSlider.IsFirstPage() )
			{
				if (button.CheckEvents || force)
				{
					button.CheckEvents = false;
				}
				
				if (button.renderer.enabled || force)
				{
					button.renderer.enabled = false;
				}
			}
			else 
			{
				if (!button.CheckEvents || force)
				{
					button.CheckEvents = true;
				}
				
				if (!button.renderer.enabled || force)
				{
					button.renderer.enabled = true;
				}
			}
		}
	}
}
