/*
 * A location button. On release it selects its Location, keeping the stored difficulty only if
 * that location was already selected and resetting to Easy otherwise. It then opens the
 * "SelectDifficulty" popup.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.button == null)
		{
			this.button = base.GetComponent<GUI3DInteractiveObject>();
		}
		if (this.button != null)
		{
			this.button.ReleaseEvent += this.OnRelease;
		}
	}

	private void OnDisable()
	{
		if (this.button == null)
		{
			this.button = base.GetComponent<GUI3DInteractiveObject>();
		}
		this.button.ReleaseEvent -= this.OnRelease;
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		Debug.Log("Current location: " + this.Location);
		DifficultyType difficulty = LevelStartPreferences.Difficulty;
		// For example, moving from another location with Hard stored selects Easy, while reopening
		// the same location keeps Hard.
		if (LevelStartPreferences.Location != this.Location)
		{
			difficulty = DifficultyType.Easy;
		}
		LevelStartPreferences.SelectLocation(this.Location, difficulty);
		GUI3DPopupManager.Instance.ShowPopup("SelectDifficulty");
	}

	public LocationType Location;

	private GUI3DInteractiveObject button;
}
