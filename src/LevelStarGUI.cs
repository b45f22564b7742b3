/*
 * Shows the player's level and fills a star material's _Height with XP progress.
 */
using UnityEngine;

public class LevelStarGUI : MonoBehaviour {
	public GUI3DText levelText;
	
	public Material fillMaterial;
	
	public Camera levelStarCamera;
	
	protected void Start () {
		levelText.Number = MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevel;
		
		// Start empties the fill, and Update then overwrites both the text and the fill every
		// frame.
		if (fillMaterial && fillMaterial.HasProperty("_Height")) {
		    fillMaterial.SetFloat("_Height", 0f);
		}
	}
	
	public void Update()
	{
		float fraction = 1f;

		levelText.Number = MonoBehaviorSingleton<LevelUpManager>.Instance.LastLevel;

		// The fill shows the XP fraction only while LastLevel has caught up with CurrentLevel, so
		// 30 of 120 XP gives 0.25; otherwise it stays full at 1.
		if (MonoBehaviorSingleton<LevelUpManager>.Instance.LastLevel == MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevel) {
			fraction = (float)MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentXP / (float)MonoBehaviorSingleton<LevelUpManager>.Instance.XP_Count;
		}
		
		if (fillMaterial && fillMaterial.HasProperty("_Height")) {
			fillMaterial.SetFloat("_Height", fraction);
		}
	}
}
