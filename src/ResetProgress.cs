/*
 * When released, wipes stored preferences and game progress, and writes the fresh state locally
 * and to the server.
 */
using UnityEngine;

public class ResetProgress : MonoBehaviour 
{
	private GUI3DButton button;
	
	public ResetProgress()
	{
	}

	void OnEnable() 
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent += OnRelease;
	}

	private void OnDisable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent -= OnRelease;
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
        // The preferences are deleted first. The game data is then replaced, config is reset, the
        // Shop singleton is disposed, and the new data is saved and pushed to the server before
        // the preferences are saved.
        PlayerPrefsWrapper.DeleteAll();

        PlayerAccount.GameData = new FF_GameData();
        
        ConfigParams.Instance.ResetProgress();
        MonoBehaviorSingletonCreate<Shop>.Dispose();
        PlayerAccount.GameData.Save();
        PlayerAccount.GameData.ForceWriteToServer();

                 PlayerPrefsWrapper.Save();
    }
}
