using UnityEngine;
using System.Collections;
using System;


public class iCloudManager : MonoBehaviour
{
	/// <summary>
	/// Static, so subscribers need no reference to this object and must unsubscribe themselves.
	/// </summary>
	public static event Action<ArrayList> keyValueStoreDidChangeEvent;
	

	void Awake()
	{
		// Set the GameObject name to the class name for easy access from Obj-C
		gameObject.name = this.GetType().ToString();
		DontDestroyOnLoad( this );
	}
	
	#region Messages sent from obj-c	
	
	/// <summary>
	/// param is a JSON array of changed keys. It is parsed only when someone is subscribed.
	/// </summary>
	public void keyValueStoreDidChange( string param )
	{
		if( keyValueStoreDidChangeEvent != null )
		{
			var keysArray = MiniJsonExtensions.arrayListFromJson( param );
			keyValueStoreDidChangeEvent( keysArray );
		}
	}

	#endregion

}
