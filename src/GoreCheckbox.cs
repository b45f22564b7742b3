/*
 * Mirrors the gore setting in ConfigParams on a checkbox. Awake loads the current value as both
 * start and checked state, and each toggle while enabled writes it back through SetGore.
 */
using UnityEngine;

public class GoreCheckbox : MonoBehaviour
{
	private void Awake()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		this.checkbox.StartCheckStatus = ConfigParams.Instance.UseGore();
		this.checkbox.Checked = this.checkbox.StartCheckStatus;
	}

	private void OnEnable()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		// The subscription is paired with the removal in OnDisable.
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
		ConfigParams.Instance.SetGore(evt.Checked);
	}

	private GUI3DCheckbox checkbox;
}
