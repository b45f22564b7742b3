/*
 * Routes releases of the attached GUI3DButton to three menu actions, chosen by the released
 * object's name. When startGame is not assigned in the Inspector, Start looks up the Start_Game
 * button under the root's Preferences_New hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstantActionButton : MonoBehaviour
{
	public GUI3DButton startGame;
	private GUI3DButton button;
	private static Dictionary<string, int> hh;
	
	
	private void Start()
	{
		
		if (startGame==null)
		{
			// ChallengeMode and ClassicMode both write to this button, so it must be found before
			// they run.
			this.startGame=this.transform.root.FindChild("Preferences_New").FindChild("Preferences_New").FindChild("Start_Game").GetComponent<GUI3DButton>();
		}
	}
	private void OnEnable()
	{
		if (this.button == null)
		{
			this.button = base.GetComponent<GUI3DButton>();
		}
		this.button.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(this.OnRelease);
	}
	private void OnDisable()
	{
		if (this.button == null)
		{
			this.button = base.GetComponent<GUI3DButton>();
		}
		this.button.ReleaseEvent -= new GUI3DInteractiveObject.OnReleaseEvent(this.OnRelease);
	}
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		
		
		switch(evt.Target.name)
		{
			case "InstantActionButton":
				// When this check returns true, the handler returns and no dialog is shown.
				if (MM.showPay_Check(string.Empty, string.Empty, MM.key))
				{
					return;
				}
				MM.showDialog_check();
				break;
			// Challenge mode sets Start_Game's transition to GoNext and jumps to the level map at
			// once. Classic mode selects the stored location and difficulty and clears that
			// transition.
			case "ChallengeMode":
				Debug.Log("挑战模式");
				startGame.ExcuteTransition="GoNext";
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoSelectLevel_Map", false);
				break;
			case "ClassicMode":
				UnityEngine.Debug.Log("经典模式");
				LevelStartPreferences.SelectLocation(LevelStartPreferences.Location,LevelStartPreferences.Difficulty);
				startGame.ExcuteTransition=string.Empty;
				break;
		}
	}
}
