using UnityEngine;

/// <summary>
/// Enabling the credits screen does nothing.
/// </summary>
public class Credits : MonoBehaviour {

	public void OnEnable(){

	}
}
