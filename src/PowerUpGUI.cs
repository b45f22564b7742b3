using UnityEngine;

/// <summary>
/// Popup showing a power-up object.
/// </summary>
public class PowerUpGUI : MonoBehaviour
{
	public GUI3DObject GuiObject;
	
	private GUI3DPopup popup;

	/* Enable
	 * Get the GUI3DPopup component of the game object.
	 * Set the power-up game object rotation to identity, to avoid rotation re-parenting.
	 */
    void OnEnable()
    {
		if (popup == null) {
			popup = GetComponent<GUI3DPopup>();
		}
		if (GuiObject != null) {
			// Resets world rotation so a parent's rotation does not tilt the object.
			GuiObject.transform.rotation = Quaternion.identity; // In case its transform is parented (used to be RewardPopup)
		}
    }
 
	void Update ()
	{
		
	}
}
