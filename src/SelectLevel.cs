using UnityEngine;

/// <summary>
/// Location button that selects its location and then opens the difficulty popup.
/// </summary>
public class SelectLevel : MonoBehaviour
{
	private void OnEnable()
	{
		bool flag = this.button == null;
		if (flag)
		{
			this.button = base.GetComponent<GUI3DInteractiveObject>();
		}
		bool flag2 = this.button != null;
		if (flag2)
		{
			this.button.ReleaseEvent += this.OnRelease;
		}
	}

	private void OnDisable()
	{
		bool flag = this.button == null;
		if (flag)
		{
			this.button = base.GetComponent<GUI3DInteractiveObject>();
		}
		this.button.ReleaseEvent -= this.OnRelease;
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		Debug.Log("Current location: " + this.Location);
		DifficultyType difficulty = LevelStartPreferences.Difficulty;
		// Choosing a different location resets the difficulty to Easy; choosing the same one keeps
		// the current difficulty.
		bool flag = LevelStartPreferences.Location != this.Location;
		if (flag)
		{
			difficulty = DifficultyType.Easy;
		}
		LevelStartPreferences.SelectLocation(this.Location, difficulty);
		GUI3DPopupManager.Instance.ShowPopup("SelectDifficulty");
	}

	public LocationType Location;

	private GUI3DInteractiveObject button;
}
