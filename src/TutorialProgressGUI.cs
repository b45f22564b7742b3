/*
 * Shows a tutorial step's title, description, icon and a count-over-max progress readout with a
 * bar and a completion icon. Both Show methods set the description and the number format, then
 * hand off to UpdateProgress, which redraws only when the count or the max changes.
 */
using System;
using UnityEngine;


public class TutorialProgressGUI : MonoBehaviorSingletonGUI3D<TutorialProgressGUI>
{
	public GUI3DObject Icon;
	public GUI3DObject IconBackground;
	public GUI3DText titleText;
	public GUI3DText stepDescriptionText;
	public GUI3DText progressText;
	public GUI3DProgressBar progressBar;
	public GUI3DTransition missionCompleteIconTransition;
	public GUI3DTransition titleTransition;
	public GUI3DTransition progressBarTransition;
	
	/// <summary>
	/// Set by the last Show call; it decides whether UpdateProgress prints whole numbers or two
	/// decimals.
	/// </summary>
	bool useInteger;
	/// <summary>
	/// Starting at -1 makes the first call always redraw. The bar's intro only plays on a later
	/// change away from a count of exactly 0.
	/// </summary>
	float lastMax = -1;
	float lastCount = -1;


	protected override void Initialize()
	{
		missionCompleteIconTransition.Reset();
	}


    public void ShowProgressInteger(string description, int count, int max)
    {
		stepDescriptionText.Text = description;
		useInteger = true;
        UpdateProgress(count, max);
    }
	
	
    public void ShowProgressFloat(string description, float count, float max)
    {
		stepDescriptionText.Text = description;
		useInteger = false;
        UpdateProgress(count, max);
    }
	
	
	public void UpdateProgress(float count, float max)
	{
		// Counts above max are clamped, so any overshoot reads as complete.
		if(count > max)
			count = max;

		if(lastCount != count || lastMax != max)
		{
			if(lastCount == 0 && count > 0)
				progressBarTransition.StartIntroTransition();
			
			lastCount = count;
			lastMax = max;			
			if(useInteger)
				progressText.Text = string.Format("{0:0} / {1:0}", count, max);
			else
				progressText.Text = string.Format("{0:0.00} / {1:0.00}", count, max);

			if(count >= max)
				missionCompleteIconTransition.StartIntroTransition();
			else
				missionCompleteIconTransition.Reset();
				
			// Example: count 3 and max 4 give "3 / 4" in integer mode and a bar value of 75, and
			// the completion icon stays reset until count reaches max.
			progressBar.Progress = (int)(100.0f * count / max);
		}
	}
	
	
	public void ShowTitle(string title)
	{
        titleText.Text = title;
        titleTransition.StartIntroTransition();
	}


	public void UpdateIcon(MissionIconType icon)
	{
		Icon.SetVisible(true);
		// The size is zeroed before the material refresh. An empty skin id, or a skin missing from
		// Mission_Icons, leaves the icon visible with its previous material.
		Icon.ObjectSize = Vector2.zero;

		string skin = MissionIconFactory.GetSkinId(icon);
		if (!string.IsNullOrEmpty(skin))
		{
			GUI3DSkin uIPatternSkin = GUI3DGlobalParameters.Instance.GetSkin("Mission_Icons", skin);
			if (uIPatternSkin != null)
			{
				Icon.RefreshMaterial((GUI3DSkinType)uIPatternSkin.id);
			}
		}
	}
	
	public void Hide()
	{		
		titleTransition.StartOutroTransition();
		progressBarTransition.StartOutroTransition();
	}
	
}
