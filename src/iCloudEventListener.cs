/*
 * Debug component that logs the name of each changed key whenever iCloudManager reports a
 * key-value store change, and listens only while enabled.
 */
using UnityEngine;
using System.Collections;

public class iCloudEventListener : MonoBehaviour
{
	void OnEnable()
	{
		iCloudManager.keyValueStoreDidChangeEvent += keyValueStoreDidChangeEvent;
	}


	void OnDisable()
	{
		// Unsubscribing on disable keeps the static event from calling into this component after
		// it is disabled or destroyed.
		iCloudManager.keyValueStoreDidChangeEvent -= keyValueStoreDidChangeEvent;
	}


	void keyValueStoreDidChangeEvent( ArrayList keys )
	{		
		Debug.Log( "keyValueStoreDidChangeEvent.  changed keys: " );
		foreach( string key in keys )
			Debug.Log( key );
	}
}
