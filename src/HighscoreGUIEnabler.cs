/*
 * Hides its GameObject when there is no game data or the stored highscore is zero.
 */
using UnityEngine;

public class HighscoreGUIEnabler : MonoBehaviour 
{
	private void OnEnable()
	{
		if(GameDataBase<GameData>.Instance== null || GameDataBase<GameData>.Instance.GetHighscore() == 0)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(true);
		}
	}
}
