/*
 * Drives the cloud-save checkbox. Each enable shows it checked only if cloud use is configured and
 * the social user is signed in. Checking it while signed out starts authentication, and the result
 * overwrites both the config flag and the box. A successful sign-in triggers a game data sync
 * whose result is only logged.
 */
using System;
using UnityEngine;

public class ICloudCheckbox : MonoBehaviour
{
	private void Awake()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
	}

	private void OnEnable()
	{
		if (this.checkbox == null)
		{
			this.checkbox = base.GetComponent<GUI3DCheckbox>();
		}
		// Computed in OnEnable, not Awake, so the box reflects sign-in changes made while it was
		// hidden.
		bool useCloud = ConfigParams.Instance.useCloud;
		useCloud = useCloud && Social.localUser.authenticated;
		this.checkbox.StartCheckStatus = useCloud;
		this.checkbox.Checked = this.checkbox.StartCheckStatus;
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
		ConfigParams.Instance.useCloud = evt.Checked;
		if (ConfigParams.Instance.useCloud && !Social.localUser.authenticated)
		{
			Social.localUser.Authenticate(new Action<bool>(this.OnAuth));
		}
	}

	private void OnAuth(bool authenticated)
	{
		// A failed sign-in unchecks the box and clears useCloud, so cloud use is not left on
		// without authentication.
		this.checkbox.Checked = (ConfigParams.Instance.useCloud = authenticated);
		if (authenticated)
		{
			PlayerAccount.GameData.Sync(new GameData.OnWebDataStoreRes(this.OnSync));
		}
	}

	private void OnSync(bool res)
	{
		Debug.Log("Sync res: " + res);
	}

	private GUI3DCheckbox checkbox;
}
