using UnityEngine;

/// <summary>
/// Difficulty button that is only enabled once LevelUpManager.UnlockedLevel reaches this
/// Difficulty.
/// </summary>
public class SelectDifficulty : MonoBehaviour
{
	private void Awake()
	{
	}

	private void OnEnable()
	{
		bool flag = this.button == null;
		if (flag)
		{
			this.button = base.GetComponent<GUI3DButton>();
		}
		// This compares a level number with the enum value, so the order of the DifficultyType
		// values decides which difficulties unlock.
		bool flag2 = MonoBehaviorSingleton<LevelUpManager>.Instance.UnlockedLevel >= this.Difficulty;
		if (flag2)
		{
			// The handler is added only on the enabled branch, while OnDisable always removes it;
			// removing an absent handler does nothing.
			this.button.ReleaseEvent += this.OnRelease;
			bool flag3 = this.transition == null && this.button.GetPanel() != null;
			if (flag3)
			{
				this.transition = this.button.GetPanel().GetComponent<GUI3DTransition>();
			}
			this.button.SetEnable(true);
		}
		else
		{
			this.button.SetEnable(false);
		}
		bool flag4 = this.Difficulty == DifficultyType.Easy;
		if (flag4)
		{
			// Only the Easy button, and only in the SelectLevel or Shop state with a pad in use,
			// gets pad focus; it is removed before it is added so it is registered once.
			bool flag5 = GUI3DManager.Instance.TransitionManager.CurrentState == "SelectLevel" || GUI3DManager.Instance.TransitionManager.CurrentState == "Shop";
			if (flag5)
			{
				bool flag6 = MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance && MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.HasMovedStick();
				if (flag6)
				{
					MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.OnPadRefreshedPopupEvent -= new GUI3DPadController.OnPadRefreshed(this.ForceSelect);
					MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.OnPadRefreshedPopupEvent += new GUI3DPadController.OnPadRefreshed(this.ForceSelect);
				}
			}
		}
	}

	/// <summary>
	/// Pad callback that moves focus to the Easy button while it is active and the stick has moved.
	/// </summary>
	public void ForceSelect()
	{
		bool flag = this.Difficulty == DifficultyType.Easy;
		if (flag)
		{
			bool flag2 = GUI3DManager.Instance.TransitionManager.CurrentState == "SelectLevel" || GUI3DManager.Instance.TransitionManager.CurrentState == "Shop";
			if (flag2)
			{
				bool flag3 = this.button && base.gameObject.activeSelf && MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance && MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.HasMovedStick();
				if (flag3)
				{
					MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.ForceSelect(this.button);
				}
			}
		}
	}

	private void OnDisable()
	{
		bool flag = this.button == null;
		if (flag)
		{
			this.button = base.GetComponent<GUI3DButton>();
		}
		this.button.ReleaseEvent -= this.OnRelease;
		bool flag2 = MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance && MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.HasMovedStick();
		if (flag2)
		{
			// This removes from OnPadRefreshedEvent, but OnEnable added to
			// OnPadRefreshedPopupEvent.
			MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.OnPadRefreshedEvent -= new GUI3DPadController.OnPadRefreshed(this.ForceSelect);
		}
	}

	/// <summary>
	/// Does nothing until a GUI3DTransition is found on the panel. From the main menu, or when the
	/// start preferences are dirty, the level is loaded; while already in "InGame" with nothing
	/// changed, the current game is reset behind a white fade.
	/// </summary>
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		bool flag = this.transition != null;
		if (flag)
		{
			LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, this.Difficulty);
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
			bool flag2 = Loader.GetLevel() == Loader.GetMainMenuLevelName() || LevelStartPreferences.IsDirty;
			if (flag2)
			{
				bool flag3 = Loader.GetLevel() != Loader.GetMainMenuLevelName();
				if (flag3)
				{
					LevelStartPreferences.ResetStartTutorialFlag();
				}
				LevelStartPreferences.ResetDirty();
				GUI3DManager.Instance.ExecuteTransition("LoadInGame");
			}
			else
			{
				bool flag4 = Loader.GetLevel() == "InGame";
				if (flag4)
				{
					CameraFade instance = CameraFade.Instance;
					instance.alphaColor = Color.white;
					CameraFade.Instance.FadeOut(0.3f, new FadeDone(this.OnFadeOut));
				}
			}
		}
	}

	/// <summary>
	/// Runs when the screen is fully faded out, so unpausing and resetting the game are not seen;
	/// the fade back in comes last.
	/// </summary>
	private void OnFadeOut()
	{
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
