/*
 * A slide transition that follows MainMenuTransition. While this transition is at rest and the
 * main menu starts collapsing or expanding, it toggles its own expanded state once for that
 * main-menu state change, then runs the base update.
 */
using UnityEngine;

public class LogoTransition : GUI3DMenuSlideTransition
{
	public GUI3DMenuSlideTransition MainMenuTransition;
	
	private GUI3DTransition.States lastMainMenuState;
	
	protected override void OnResetTransition()
	{
		base.OnResetTransition();
		
		lastMainMenuState = MainMenuTransition.CurrentState;
	}
	
	protected override void OnUpdate()
	{
		if (lastMainMenuState != MainMenuTransition.CurrentState && MainMenuTransition.CurrentState != CurrentState)
		{
			if (CurrentState == States.Hide || CurrentState == States.Collapsed || CurrentState == States.Expanded || CurrentState == States.Show)
			{
				lastMainMenuState = MainMenuTransition.CurrentState;
				
				if (MainMenuTransition.CurrentState == States.Collapsing ||
					MainMenuTransition.CurrentState == States.Expanding)
				{
					ToggleExpanded();
				}
			}
		}
		
		base.OnUpdate();
	}
}
