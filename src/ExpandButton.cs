/*
 * Toggles a sliding menu panel when its button is released and keeps an arrow graphic pointing the
 * matching way. The panel's GUI3DMenuSlideTransition is looked up lazily in both OnEnable and the
 * release handler, so a panel found late is still used. On release, ExecTransitions play their
 * intro if the panel was expanded or expanding, and their outro otherwise. Only then is the panel
 * toggled.
 */
using UnityEngine;

public class ExpandButton : MonoBehaviour 
{
	public GUI3DTransition[] ExecTransitions;
	public GUI3DObject Arrow;
	
	private GUI3DButton button;
	private GUI3DMenuSlideTransition transition;
	
	void OnEnable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		
		button.ReleaseEvent += ReleaseEvent;
		
		// Try to get/set the transition component
		if (transition == null && button.GetPanel() != null)
		{
			transition = button.GetPanel().GetComponent<GUI3DMenuSlideTransition>();
		}
		
		if (transition != null)
		{
			// The arrow is mirrored only while the panel is Expanding; when Arrow is unset, the
			// button's own UVs are flipped instead.
			if (transition.CurrentState == GUI3DTransition.States.Expanding)
			{
				if (Arrow != null)
				{
					Arrow.InvertHorizontalUV = true;
					Arrow.RefreshUV();
				}
				else
				{
					button.InvertHorizontalUV = true;
					button.RefreshUVs();
				}
			}
			else
			{
				if (Arrow != null)
				{
					Arrow.InvertHorizontalUV = false;
					Arrow.RefreshUV();
				}
				else
				{
					button.InvertHorizontalUV = false;
					button.RefreshUVs();
				}
			}
		}
	}
	
	void OnDisable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		
		button.ReleaseEvent -= ReleaseEvent;
	}
	
	private void ReleaseEvent(GUI3DOnReleaseEvent evt)
	{	
		// Try to get/set the transition component
		if (transition == null && button.GetPanel() != null)
		{
			transition = button.GetPanel().GetComponent<GUI3DMenuSlideTransition>();
		}
		
		// Toggle the transition from expanded to hidden
		if (transition != null)
		{
			if (transition.CurrentState == GUI3DTransition.States.Expanded || 
				transition.CurrentState == GUI3DTransition.States.Expanding)
			{
				if (ExecTransitions != null)
				{
					foreach (GUI3DTransition testTransition in ExecTransitions)
					{
						testTransition.StartIntroTransition();
					}
				}
			}
			else
			{
				if (ExecTransitions != null)
				{
					foreach (GUI3DTransition testTransition in ExecTransitions)
					{
						testTransition.StartOutroTransition();
					}
				}
			}
			
			transition.ToggleExpanded();
			
			// The state is read after ToggleExpanded, so the arrow matches the new direction of
			// movement.
			if (transition.CurrentState == GUI3DTransition.States.Expanding)
			{
				if (Arrow != null)
				{
					Arrow.InvertHorizontalUV = true;
					Arrow.RefreshUV();
				}
				else
				{
					button.InvertHorizontalUV = true;
					button.RefreshUVs();
				}
			}
			else
			{
				if (Arrow != null)
				{
					Arrow.InvertHorizontalUV = false;
					Arrow.RefreshUV();
				}
				else
				{
					button.InvertHorizontalUV = false;
					button.RefreshUVs();
				}
			}
		}
	}
}
