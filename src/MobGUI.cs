/*
 * Fills a popup with the current challenge ("mob") from the startup info: title, subtitle, scaled
 * icon, qualification progress, reward and remaining time. OnEnable pulls the data, records its id
 * as last known, refreshes the display and asks the server for its status. A higher server count
 * replaces the local one and redraws progress if the popup is still shown. Update refreshes the
 * countdown text and button states every frame while data exists. The take-challenge button fades
 * the menu music, stores the mob in LevelStartPreferences and runs the "LoadInGame" transition.
 */
using System;
using UnityEngine;

public class MobGUI : MonoBehaviour
{
	public GUI3DText MobTitle;
	public GUI3DText MobSubtitle;
	public GUI3DObject MobIcon;
	public GUI3DText TimeLeft;

	public GUI3DText ProgressText;
	public GUI3DProgressBar ProgressBar;

	public GUI3DButton TakeChallengeButton;

	public GUI3DTransition AlreadyQualifiedIconTransition;
	public GUI3DText AlreadyQualifiedText;
	public GUI3DText NoQualifiedText;

	public RewardGUI mobReward;

	/// <summary>
	/// Seconds part of the last remaining time, so the countdown text is rebuilt only when it
	/// changes.
	/// </summary>
	private int lastDiff;
	private FredMobData mobData;
	private bool popupVisible;

	private const float MAX_MOB_ICON_SIZE = 120f;

	private void OnTakeChallengeButtonClick(GUI3DOnReleaseEvent evt)
	{
		MonoBehaviorSingleton<MainMenuMusicMgr>.Instance.FadeOut(0.35f);

		LevelStartPreferences.SelectMob(mobData);
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadInGame", false);
	}

	public void OnEnable()
	{
		mobData = null;
		if (StartupInfoManager.StartupInfo != null)
		{
			mobData = StartupInfoManager.StartupInfo.mobCurrent;
		}

		if (mobData != null)
		{
			// remember last known mob id
			FredMobCompletedMobs.SetLastKnownMobId(mobData.ChallengeId);
			// The display is filled from local data first and is corrected later if the status
			// callback brings a higher count.
			UpdateMobData();
			if (FredMobManager.Instance != null)
			{
				FredMobManager.GetChallengeStatus(mobData.ChallengeId, OnFredMobGetChallengeStatus);
			}
		}

		TakeChallengeButton.ReleaseEvent += OnTakeChallengeButtonClick;
		popupVisible = true;
	}

	public void OnDisable()
	{
		popupVisible = false;
		TakeChallengeButton.ReleaseEvent -= OnTakeChallengeButtonClick;
	}

	private void UpdateMobData()
	{
		MobTitle.Text = mobData.DefTitle;
		MobSubtitle.Text = mobData.DefSubtitle;

		if (!String.IsNullOrEmpty(mobData.IconId) && !String.IsNullOrEmpty(mobData.IconGroup))
		{
			var skin = GUI3DGlobalParameters.Instance.GetSkin(mobData.IconGroup, mobData.IconId);
			if (skin != null)
			{
				// Size is cleared before RefreshMaterial, so the check below only sees a size set
				// by the new skin.
				MobIcon.ObjectSize = Vector2.zero;
				MobIcon.RefreshMaterial((GUI3DSkinType)skin.id);
				// constrain the mob icon into a reasonable size
				if (MobIcon.ObjectSize.x > 0 && MobIcon.ObjectSize.y > 0)
				{
					// Shrinks but never enlarges, fitting the larger side to 120 units: a 240 by
					// 180 icon gets min(1, 0.5, 0.667) = 0.5.
					float scl = Mathf.Min(1f, Mathf.Min(MAX_MOB_ICON_SIZE / MobIcon.ObjectSize.x, MAX_MOB_ICON_SIZE / MobIcon.ObjectSize.y));
					MobIcon.transform.localScale = new Vector3(scl, scl, 1f);
				}
				MobIcon.SetVisible(true);
			}
			else
			{
				MobIcon.SetVisible(false);
			}
		}
		else
		{
			MobIcon.SetVisible(false);
		}

		UpdateProgress();
		mobReward.ShowMobReward(mobData);
		UpdateButtons();
	}

	private void UpdateProgress()
	{
		int objective = mobData.QualifObjective;
		int current = mobData.QualifCurrent;

		// A zero objective would divide by zero, so the text is emptied and the bar set to 0.
		if (objective != 0)
		{
			ProgressText.Text = String.Format("{0}/{1}", current, objective);
			// Integer division truncates and the result is capped: 1 of 3 gives 33, 7 of 3 gives
			// 233 and shows 100.
			ProgressBar.Progress = Mathf.Min(current * 100 / objective, 100);
		}
		else
		{
			ProgressText.Text = String.Empty;
			ProgressBar.Progress = 0;
		}

		if (FredMobCompletedMobs.IsCompletedMob(mobData.ChallengeId))
		{
			// The challenge ends its duration in days after the start date, compared with the
			// current UTC time.
			System.DateTime endTime = DateUtil.ConvertToDateTime(mobData.StartDate).AddDays(mobData.ChallengeDurationInDays);
			if (mobData.QualifCurrent >= mobData.QualifObjective && endTime < System.DateTime.UtcNow)
			{
				// Check if prize notification pending
				FredMobPrizeNotification.VerifiyFredMobChallengePrizeNotification();
			}
		}
	}

	private void OnFredMobGetChallengeStatus(bool res, FredMobStatus serverMobData)
	{
		// A failed call or missing data drops the answer; an equal or lower server count never
		// overwrites local progress.
		if (res && mobData != null)
		{
			if (serverMobData.QualifCurrent > mobData.QualifCurrent)
			{
				mobData.QualifCurrent = serverMobData.QualifCurrent;
				StartupInfoManager.UpdateCurrentMobProgress(serverMobData.QualifCurrent);
				if (popupVisible)
				{
					UpdateProgress();
				}
			}
		}
	}

	private void Update()
	{
		if (mobData == null)
			return;

		UpdateTime();
		UpdateButtons();
	}

	private void UpdateTime()
	{
		if (TimeLeft != null)
		{
			var ts = mobData.RemainingTime;
			// Only the Seconds component is compared, so the text is rebuilt about once per second
			// of remaining time.
			if (ts.Seconds != lastDiff)
			{
				if (ts.Ticks < 0)
				{
					TimeLeft.Text = GUI3DLocalization.Instance.GetText("Mob", "MobEnded", "!BAD_TEXT!");
				}
				else if (ts.TotalDays > 1)
				{
					// Over one day only whole days are shown: 2.7 days shows 2.
					TimeLeft.Text = String.Format(GUI3DLocalization.Instance.GetText("Mob", "TimeLeftDays", "!BAD_TEXT!"), (int)ts.TotalDays);
				}
				else
				{
					TimeLeft.Text = String.Format(GUI3DLocalization.Instance.GetText("Mob", "TimeLeft", "!BAD_TEXT!"), ts.Hours, ts.Minutes, ts.Seconds);
				}
			}
			// Stored even when the text is not rebuilt, so the next frame compares against this
			// value.
			lastDiff = ts.Seconds;
		}
	}

	private void UpdateButtons()
	{
		// Called every frame from Update, so the qualified marker and button follow changes in
		// completion or end state while the popup is open.
		if (FredMobCompletedMobs.IsCompletedMob(mobData.ChallengeId))
		{
			AlreadyQualifiedText.SetVisible(true);
			NoQualifiedText.SetVisible(false);
			AlreadyQualifiedIconTransition.StartIntroTransition();
		}
		else
		{
			AlreadyQualifiedText.SetVisible(false);
			NoQualifiedText.SetVisible(true);
			AlreadyQualifiedIconTransition.StartOutroTransition();
		}

		if (mobData.Ended)
		{
			TakeChallengeButton.SetVisible(false);
		}
		else
		{
			TakeChallengeButton.SetVisible(true);
		}
	}
}
