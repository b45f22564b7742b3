using UnityEngine;

/// <summary>
/// Holds a shop item reference, but every handler here has an empty body.
/// </summary>
public class Disable : MonoBehaviour {
    public ShopItem _shopItem;
    private int[] ID = new int[] {9001,9003};
    // Use this for initialization
    void OnEnable () {	
    }

    // Update is called once per frame
    void Update () {
	}

    private void OnCloseBuyPopup(GUI3DPopupManager.PopupResult result)
    {
    }
}
