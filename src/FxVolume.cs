/*
 * Binds a checkbox to the sound manager's effects volume. It starts checked only when the volume
 * is exactly 1, and toggling it sets the volume to 1 or 0.
 */
using UnityEngine;

public class FxVolume : MonoBehaviour
{
	private void Awake()
	{
		// The checkbox is fetched lazily in each callback, so whichever callback runs first finds
		// it.
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		this.checkbox.StartCheckStatus = ((MonoBehaviorSingleton<SoundManager>.Instance.FxVolume == 1f) ? true : false);
		this.checkbox.Checked = this.checkbox.StartCheckStatus;
	}

	private void OnEnable()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		// The handler is attached only while the object is enabled.
		this.checkbox.CheckboxChangeEvent += this.OnChange;
	}

	private void OnDisable()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		this.checkbox.CheckboxChangeEvent -= this.OnChange;
	}

	private void OnChange(GUI3DOnCheckboxChangeEvent evt)
	{
		MonoBehaviorSingleton<SoundManager>.Instance.FxVolume = ((!evt.Checked) ? 0 : 1);
	}

	private GUI3DCheckbox checkbox;
}
