/*
 * When released, sets the player's soft cash to zero and saves the game data.
 */
using UnityEngine;

public class ResetSkullies : MonoBehaviour 
{
	private GUI3DButton button;
	
	public ResetSkullies()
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
        GameDataBase<GameData>.Instance.PlayerSoftCash = 0;
        GameDataBase<GameData>.Instance.Save();
	}
}
