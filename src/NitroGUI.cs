/*
 * Shows a nitro gauge while the avatar has nitro fuel and hides it at zero, sliding the indicator
 * along its local z between Position1 and Position2.
 */
using UnityEngine;

public class NitroGUI : MonoBehaviour {
	
	GUI3DTransition transition;
	public GUI3DObject NitroIndicator;
	float lastNitroFuel = 0f;

	public float Position1;
	public float Position2;
	private float diff;
	private Vector3 position;
	
	public void Awake() { 
		transition = GetComponent<GUI3DTransition>();
		lastNitroFuel = 0f;

		diff = Position2 - Position1;
		position = NitroIndicator.transform.localPosition;
	}
	
	public void Update() {
		PlayerAvatar player = CharHelper.GetAvatar();
		if(!player) {
			return;
		}
		
		if(player.flags.nitroFuel > 0f) {
			transition.StartIntroTransition();
			ShowNitro(player.flags.nitroFuel);
		}else{
			transition.StartOutroTransition();
		}
	}
	
	
	void ShowNitro(float nitroFuel) {
	
		if(nitroFuel != lastNitroFuel){
			lastNitroFuel = nitroFuel;

			// Fuel is read as a 0 to 100 percentage: with Position1 at 0, Position2 at 10 and fuel
			// at 50, z becomes 5.
			position.z = Position1 + diff * nitroFuel / 100f;
			
			NitroIndicator.transform.localPosition = position;
		}
	}
}
