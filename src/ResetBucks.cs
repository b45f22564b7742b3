/*
 * When released, sets the player's hard cash to zero and saves the game data.
 */
using UnityEngine;

public class ResetBucks : MonoBehaviour 
{
	private GUI3DButton button;
	
	public ResetBucks()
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
        GameDataBase<GameData>.Instance.PlayerHardCash = 0;
        GameDataBase<GameData>.Instance.Save();
	}
}
