/*
 * On enable, fills two labels with the player's current level and the level before it.
 */
using UnityEngine;

public class LVTextSet : MonoBehaviour 
{
public GUI3DText preLV;
public GUI3DText nowLV;

	void OnEnable () 
	{
		nowLV.Text = GameDataBase<GameData>.Instance.PlayerLevel.ToString();
		// At level 1 or below, the previous level is shown as "0" rather than a computed value.
		if(GameDataBase<GameData>.Instance.PlayerLevel > 1)
		{
			preLV.Text = (GameDataBase<GameData>.Instance.PlayerLevel - 1).ToString();
		}else{
			preLV.Text = "0";
		}
	}
}
