using UnityEngine;

/// <summary>
/// Startup hook for OUYA; it has no behavior yet.
/// </summary>
public class StartupOUYA : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update() {

	}
	
}
