/*
 * Binds a checkbox to the SoundManager music volume: on or off maps to 1 or 0.
 */
using UnityEngine;

public class MusicVolume : MonoBehaviour 
{
	private GUI3DCheckbox checkbox;

	public MusicVolume()
	{
	}

	void Awake()
	{
		if (checkbox == null)
		{
			checkbox = GetComponent<GUI3DCheckbox>();
		}
		// Only a volume of exactly 1.0 starts checked; for example, 0.5 starts unchecked.
		checkbox.StartCheckStatus = (MonoBehaviorSingleton<SoundManager>.Instance.MusicVolume == 1.0f) ? true : false;
		checkbox.Checked = checkbox.StartCheckStatus;
	}

	void OnEnable() 
	{
		if (checkbox == null)
		{
			checkbox = GetComponent<GUI3DCheckbox>();
		}
        checkbox.CheckboxChangeEvent += OnChange;
	}

	private void OnDisable()
	{
		if (checkbox == null)
		{
			checkbox = GetComponent<GUI3DCheckbox>();
		}
		checkbox.CheckboxChangeEvent -= OnChange;

	}

	private void OnChange(GUI3DOnCheckboxChangeEvent evt)
	{
		// Unchecking mutes the music completely rather than restoring any earlier level.
		MonoBehaviorSingleton<SoundManager>.Instance.MusicVolume = (evt.Checked) ? 1 : 0;
    }
}
