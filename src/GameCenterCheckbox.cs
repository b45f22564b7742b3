/*
 * Binds a checkbox to the useGameCenter config flag, read once in Awake. Checking it stores the
 * flag and starts a Social.localUser authentication, and unchecking only clears the flag.
 */
using System;
using UnityEngine;

public class GameCenterCheckbox : MonoBehaviour
{
	private void Awake()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		// Both the start status and the current state come from config, so the box opens matching
		// the stored value.
		this.checkbox.StartCheckStatus = ConfigParams.Instance.useGameCenter;
		this.checkbox.Checked = this.checkbox.StartCheckStatus;
	}

	private void OnEnable()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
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
		ConfigParams.Instance.useGameCenter = evt.Checked;
		bool useGameCenter = ConfigParams.Instance.useGameCenter;
		if (useGameCenter)
		{
			// The authentication result goes to OnAuth.
			Social.localUser.Authenticate(new Action<bool>(this.OnAuth));
		}
	}

	public void OnAuth(bool s)
	{
	}

	private GUI3DCheckbox checkbox;
}
