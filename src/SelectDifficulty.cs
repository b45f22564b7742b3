/*
 * A difficulty button, enabled only when LevelUpManager's unlocked level reaches its Difficulty.
 * Release stores the location and difficulty and closes the popup. From the main menu or with
 * dirty preferences it runs "LoadInGame". In the "InGame" level it fades to white, unpauses,
 * resets the game and returns to the HUD. The Easy button also registers with the pad controller
 * for stick navigation.
 */
using UnityEngine;

public class SelectDifficulty : MonoBehaviour
{
	private void Awake()
	{
	}

	private void OnEnable()
	{
		if (this.button == null)
		{
			this.button = base.GetComponent<GUI3DButton>();
		}
		// Compares the enum values, so a button responds when its Difficulty is at or below
		// UnlockedLevel in DifficultyType order.
		if (MonoBehaviorSingleton<LevelUpManager>.Instance.UnlockedLevel >= this.Difficulty)
		{
			this.button.ReleaseEvent += this.OnRelease;
			// The transition is cached from the button's panel, and OnRelease does nothing while
			// it is null.
			if (this.transition == null && this.button.GetPanel() != null)
			{
				this.transition = this.button.GetPanel().GetComponent<GUI3DTransition>();
			}
			this.button.SetEnable(true);
		}
		else
		{
			this.button.SetEnable(false);
		}
		if (this.Difficulty == DifficultyType.Easy)
		{
			if (GUI3DManager.Instance.TransitionManager.CurrentState == "SelectLevel" || GUI3DManager.Instance.TransitionManager.CurrentState == "Shop")
			{
				if (MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance && MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.HasMovedStick())
				{
					// Removing before adding keeps a single subscription when the panel is enabled
					// repeatedly.
					MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.OnPadRefreshedPopupEvent -= new GUI3DPadController.OnPadRefreshed(this.ForceSelect);
					MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.OnPadRefreshedPopupEvent += new GUI3DPadController.OnPadRefreshed(this.ForceSelect);
				}
			}
		}
	}

	public void ForceSelect()
	{
		// Re-checks every condition on each pad refresh, since the GUI state or the stick use may
		// have changed since subscription.
		if (this.Difficulty == DifficultyType.Easy)
		{
			if (GUI3DManager.Instance.TransitionManager.CurrentState == "SelectLevel" || GUI3DManager.Instance.TransitionManager.CurrentState == "Shop")
			{
				if (this.button && base.gameObject.activeSelf && MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance && MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.HasMovedStick())
				{
					MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.ForceSelect(this.button);
				}
			}
		}
	}

	private void OnDisable()
	{
		if (this.button == null)
		{
			this.button = base.GetComponent<GUI3DButton>();
		}
		this.button.ReleaseEvent -= this.OnRelease;
		if (MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance && MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.HasMovedStick())
		{
			MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.OnPadRefreshedEvent -= new GUI3DPadController.OnPadRefreshed(this.ForceSelect);
		}
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		if (this.transition != null)
		{
			LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, this.Difficulty);
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
			// Leaving the main menu, or any level with changed preferences, loads the game fresh.
			// The tutorial flag is reset only when not coming from the main menu.
			if (Loader.GetLevel() == Loader.GetMainMenuLevelName() || LevelStartPreferences.IsDirty)
			{
				if (Loader.GetLevel() != Loader.GetMainMenuLevelName())
				{
					LevelStartPreferences.ResetStartTutorialFlag();
				}
				LevelStartPreferences.ResetDirty();
				GUI3DManager.Instance.ExecuteTransition("LoadInGame");
			}
			else
			{
				// Otherwise the current in-game level restarts in place, and other levels do
				// nothing.
				if (Loader.GetLevel() == "InGame")
				{
					CameraFade instance = CameraFade.Instance;
					instance.alphaColor = Color.white;
					// OnFadeOut is passed as the fade-done callback for the 0.3-second fade.
					CameraFade.Instance.FadeOut(0.3f, new FadeDone(this.OnFadeOut));
				}
			}
		}
	}

	private void OnFadeOut()
	{
		// Unpauses, resets and switches to the HUD, then fades back in over 0.3 seconds.
		MonoBehaviorSingleton<PauseManager>.Instance.SetPause(false);
		LevelStartPreferences.ResetStartTutorialFlag();
		MonoBehaviorSingleton<GameLogic>.Instance.Reset();
		GUI3DManager.Instance.ExecuteTransition("GoHud");
		CameraFade.Instance.FadeIn(0.3f);
	}

	public DifficultyType Difficulty;

	private GUI3DButton button;

	private GUI3DTransition transition;
}
