/*
 * Immediate-mode panel that draws two independent GameData columns side by side, each with its own
 * key string. Until a column's GameData exists, it shows a key text field and an Initialize button
 * that builds one from the constant and the typed key. After that, the column shows Load, Save,
 * Write to Server and Sync buttons.
 */
using UnityEngine;

public class GameDataTest : MonoBehaviour {

	private string encryptKey=string.Empty;
	private string encryptKey2=string.Empty;
    private const string encrypt = "REPLACE_WITH_GAME_DATA_KEY";
	private GameData gameData1;
	private GameData gameData2;
	void OnGUI() {
		GD_GUI(new Rect(10,10,492,748),ref gameData1,ref encryptKey);
		GD_GUI(new Rect(522,10,492,748),ref gameData2,ref encryptKey2);
	}
	/// <summary>
	/// The ref parameters let one method create and keep either column's GameData and key string.
	/// </summary>
	void GD_GUI(Rect r, ref GameData gd, ref string encryptKey) {
		GUILayout.BeginArea(r);
		if(gd == null)  {
			encryptKey = GUILayout.TextField(encryptKey,new GUILayoutOption[]{});
			if(GUILayout.Button ("Initialize")) {
				gd = new GameData(encrypt,encryptKey);
			}
		} else {
			if(GUILayout.Button ("Load")) {
				gd.Load ();
			}
			if(GUILayout.Button ("Save")) {
				gd.Save ();
			}
			if(GUILayout.Button ("Write to Server")) {
				gd.ForceWriteToServer ();
			}
			if(GUILayout.Button ("Sync")) {
				// Casting null to the delegate type picks the Sync overload that takes a callback
				// and passes it no callback.
				gd.Sync ((GameData.OnWebDataStoreRes)null);
			}
		}
		GUILayout.EndArea();
	}
}
