/*
 * Displays one mission: its name, icon and difficulty background, a progress bar and count, a
 * complete marker and a tag marker. Callers pass the mission to UpdateMission, which clears the
 * display for none, redraws everything when the mission, difficulty or iteration differs from the
 * cached one, and otherwise refreshes only progress. Update then keeps progress current while the
 * mission is active. The last* fields cache what is drawn, with -1 meaning nothing.
 */
using UnityEngine;

public class MissionGUI : MonoBehaviour
{
	public const string ICON_BACKGROUND_EASY_SKIN = "Background_Easy";
	public const string ICON_BACKGROUND_NORMAL_SKIN = "Background_Normal";
	public const string ICON_BACKGROUND_HARD_SKIN = "Background_Hard";
	public const string ICON_BACKGROUND_HARD_NIGHTMARE = "Background_Nightmare";
	
	public GUI3DObject Icon;
	public GUI3DObject IconBackground;
	
	public GUI3DText missionDescriptionText;
	public GUI3DText progressText;
	public GUI3DProgressBar progressBar;
	
	public GUI3DObject missionCompleteIcon;
	public GUI3DTransition missionCompleteIconTransition;
	
	public GUI3DObject taggedMissionIcon;
	
	protected Mission currentMission;
	
	private int lastProgress;
	private int lastDifficulty;
	private int lastIteration;

	public virtual void Awake()
	{
		this.lastIteration = -1;
		this.lastDifficulty = -1;
		this.lastProgress = -1;
		
		missionDescriptionText.SetVisible(false);
		progressText.SetVisible(false);
		progressBar.SetVisible(false);
		this.Icon.SetVisible(false);

		// Resets the complete transition when there is one, and otherwise hides the bare icon.
		if (missionCompleteIconTransition) {
			missionCompleteIconTransition.Reset();
		} else if (missionCompleteIcon) {
			missionCompleteIcon.SetVisible(false);
		}
	}

	public void UpdateMission(Mission mission)
	{
		if(!mission)
		{
			if(currentMission) // if we had a current mission, we clear the hud
			{
				currentMission = null;
				
				// Cached values return to -1, so nothing from the cleared mission is compared
				// against later.
				this.lastIteration = -1;
				this.lastDifficulty = -1;
				this.lastProgress = -1;
				
				missionDescriptionText.SetVisible(false);
				progressText.SetVisible(false);
				progressBar.SetVisible(false);
				this.Icon.SetVisible(false);

				if (taggedMissionIcon != null) {
					taggedMissionIcon.SetVisible(false);
				}
				
				if (missionCompleteIconTransition) {
					missionCompleteIconTransition.Reset();
				} else if (missionCompleteIcon) {
					missionCompleteIcon.SetVisible(false);
				}
			}
				
		}
		else if(currentMission == null || currentMission != mission || mission.difficulty != this.lastDifficulty || mission.iteration != this.lastIteration)
		{
			// The same object with a new difficulty or iteration counts as a different mission and
			// gets a full redraw.
			this.currentMission = mission;
			this.lastDifficulty = mission.difficulty;
			this.lastIteration = mission.iteration;
			UpdateName();
			UpdateIcon();
			UpdateTaggedMissionIcon();
			UpdateProgress();
		}
		else if(this.currentMission.GetProgressRealTime() != this.lastProgress)
		{
			// This path refreshes progress even when the mission is not active, unlike Update.
			UpdateProgress();
		}
	}
	
	public virtual void OnDestroy()
	{
	}

	public virtual void Update()
	{
		// Progress is polled only for an active mission and redrawn only when it changes.
		if(this.currentMission != null && this.currentMission.missionActive) {
			if(this.currentMission.GetProgressRealTime() != this.lastProgress) {
				UpdateProgress();
			}
		}
	}
			
	private void UpdateProgress()
	{
		int progress = this.currentMission.GetProgressRealTime();
		this.lastProgress = progress;
		
		progressBar.SetVisible(true);
		// Progress 3 with a ParameterAmount of 10 gives a bar of 30 and the text 3/10.
		progressBar.Progress = (int)(100f * progress / this.currentMission.ParameterAmount);
		
		progressText.SetVisible(true);
		progressText.Text = string.Format("{0}/{1}",progress,currentMission.ParameterAmount);
	
		// The complete marker shows only when progress equals ParameterAmount exactly; the
		// transition is reset before its intro so it replays from the start.
		if (progress != this.currentMission.ParameterAmount) {
			if (missionCompleteIconTransition) {
				missionCompleteIconTransition.Reset();
			} else if (missionCompleteIcon) {
				missionCompleteIcon.SetVisible(false);
			}
		} else {
			if (missionCompleteIconTransition) {
				missionCompleteIconTransition.Reset();
				missionCompleteIconTransition.StartIntroTransition();
			} else if (missionCompleteIcon) {
				missionCompleteIcon.SetVisible(true);
			}
			
			// The tag marker is re-evaluated at completion, since it hides for completed missions.
			UpdateTaggedMissionIcon();
		}
	}
	
	private void UpdateName()
	{
		string missionDescription = currentMission.ReplaceWildcardsInName(currentMission.GetName());

		missionDescriptionText.SetVisible(true);
		missionDescriptionText.Text = missionDescription;
	}
	
	private void UpdateIcon()
	{
		this.Icon.SetVisible(true);
		this.Icon.ObjectSize = Vector2.zero; // Resets the animation
		
		string skinId = MissionIconFactory.GetSkinId(currentMission.iconType);

		// An icon type with no skin id, or with no matching skin, keeps the previous material.
		if (!string.IsNullOrEmpty(skinId)) {
			GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin("Mission_Icons", skinId);
			
			if (skin != null) {
				this.Icon.RefreshMaterial((GUI3DSkinType)skin.id);
			}
		}
		
		if (IconBackground) {
			IconBackground.SetVisible(true);
			IconBackground.ObjectSize = Vector2.zero; // Resets the animation
			
		    // Difficulty 0, 1 and 2 map to the easy, normal and hard backgrounds; any other value
		    // gets the nightmare one.
		    if (currentMission.difficulty == 0) {
		        IconBackground.RefreshMaterial((GUI3DSkinType)GUI3DGlobalParameters.Instance.GetSkin("Mission_Icons", ICON_BACKGROUND_EASY_SKIN).id);
		    } else if (currentMission.difficulty == 1) {
		        IconBackground.RefreshMaterial((GUI3DSkinType)GUI3DGlobalParameters.Instance.GetSkin("Mission_Icons", ICON_BACKGROUND_NORMAL_SKIN).id);
		    } else if (currentMission.difficulty == 2) {
		        IconBackground.RefreshMaterial((GUI3DSkinType)GUI3DGlobalParameters.Instance.GetSkin("Mission_Icons", ICON_BACKGROUND_HARD_SKIN).id);
		    } else {
				IconBackground.RefreshMaterial((GUI3DSkinType)GUI3DGlobalParameters.Instance.GetSkin("Mission_Icons", ICON_BACKGROUND_HARD_NIGHTMARE).id);
			}
		}
	}
	
	private void UpdateTaggedMissionIcon () {
		if (taggedMissionIcon != null) {
			// Visible only for a tagged mission that is not yet completed; having no mission hides
			// it too.
			if (this.currentMission != null && this.currentMission.HasTag() && !this.currentMission.completed) {
				taggedMissionIcon.SetVisible(true);
			} else {
				taggedMissionIcon.SetVisible(false);
			}
		}
	}
}
