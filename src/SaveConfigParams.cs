/*
 * Saves the ConfigParams settings each time this component is disabled.
 */
using UnityEngine;

public class SaveConfigParams : MonoBehaviour 
{
	public SaveConfigParams()
	{
	}

	void OnDisable()
	{
        ConfigParams.Instance.SaveSettings();
	}
}
