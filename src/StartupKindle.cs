using UnityEngine;

/// <summary>
/// Waits for the GameCircle ready or not-ready callback, then loads the Startup scene on the next
/// LateUpdate.
/// </summary>
public class StartupKindle : MonoBehaviour {


	bool done = false;

	void Awake () { 
	
	}

	// Use this for initialization
	void Start () {
	}

	void LateUpdate() {
		// Clears the flag first so the scene load is requested only once.
		if(done) {
			done=false;
			Application.LoadLevel("Startup");
		}
	}
	private void onServiceReady(){
	   Debug.Log("Amazon Game Service is ready!");

	   // Qual a localização Desejada (abaixo, barra de tarefas, no topo, etc...)

       AGSClient.SetPopUpLocation( GameCirclePopupLocation.TOP_CENTER );

       AGSWhispersyncClient.Synchronize();

	   // Go to present scene. Testado: OnServiceReady e Synchronize acontecem ambos antes do disparo deste evento

		done=true;
	}

	private void onServiceNotReady(string obj){
	   Debug.Log("Amazon Game Service is not ready: " + obj);

		done=true;
	}
}
