/*
 * A singleton that shows the stored highscore in the GUI3DText on this object; RefreshHighscore
 * fetches that component lazily and can be called again to update the number.
 */
using UnityEngine;

public class MainMenuHighscoreGUI : MonoBehaviorSingletonGUI3D<MainMenuHighscoreGUI>
{
	private GUI3DText text;
	
	protected override void Initialize()
	{
		RefreshHighscore();
	}
	   
	protected override void Destroy()
	{
	}
	
	public void RefreshHighscore()
	{
		if (this.text == null)
			this.text = GetComponent<GUI3DText>();
		
		if (this.text != null)
			this.text.Number = GameDataBase<GameData>.Instance.GetHighscore();
	}
}
