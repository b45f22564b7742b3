/*
 * Unity component that chooses one iDataStore backend in Awake from SolnoLioConfig and exposes it
 * through static read, write and remove calls. Awake must run before the static methods, because
 * it sets Instance and the static dataStore. OnEnable, OnDisable and Update are forwarded to the
 * backend. Each operation first refreshes the username from AndroidMarketAccount. Unforced writes
 * are throttled to one per five minutes. Change notifications from an iCloudDataStore are relayed
 * to a callback registered with SetNewDataArrivedFromBackendCallback.
 */
using UnityEngine;
using System;

public class SolnoLioDataStore : MonoBehaviour
{
	public static SolnoLioDataStore Instance;

	private SolnoLioWebDataStoreType webDataStoreType;
	private static iDataStore dataStore;
	
	private static int bytesWritten = 0;
	private static System.DateTime writeTimestamp;

	private bool isEnabled = true;

	private OnNewDataArrivedFromDataStore onNewDataArrived;

	private static string username;
	
	
	
	void Awake()
	{
		Instance = this;
		
		DontDestroyOnLoad(this);

		SolnoLioConfig solnoLioConfig = GetComponent<SolnoLioConfig>();
        
        if (Application.isEditor) 
        {
            // Only the editor and Android get a configured backend type; every other platform
            // falls to NONE and is disabled.
            webDataStoreType = solnoLioConfig.webDSEditor;
        } 
        else if (Application.platform == RuntimePlatform.Android) 
        {
            webDataStoreType = solnoLioConfig.webDSAndroid;
        }
		else
		{
			webDataStoreType = SolnoLioWebDataStoreType.NONE;
		}
		
		if(webDataStoreType == SolnoLioWebDataStoreType.NONE)
		{
			Debug.Log("[SolnoLio] SolnoLioDataStore it is disabled");
			isEnabled = false;
		}

		// Create still runs for NONE and returns null, so each static operation then fails through
		// its dataStore null check.
		dataStore = SolnoLioDataStoreFactory.Create(webDataStoreType);

		if (dataStore!=null)
		{
			dataStore.SetTestUserName(solnoLioConfig.editorTestPlayerName);
		
			if (dataStore is iCloudDataStore)
			{
				(dataStore as iCloudDataStore).SetNewDataArrivedFromDataStoreCallback(onNewDataArrivedFromBackend);
			}
		}

		// MinValue makes the first unforced write pass the five-minute throttle.
		writeTimestamp = System.DateTime.MinValue;
		bytesWritten = 0;

		if (Application.isEditor) 
		{
            username = solnoLioConfig.editorTestPlayerName;
			Debug.LogWarning(string.Format("SolnoLioDataStore. Using username: {0} for WebDataStore", username));
		}
		else 
		{
            username = AndroidMarketAccount.GetUserName();
			Debug.LogWarning(string.Format("SolnoLioDataStore. Using username: {0} for WebDataStore", username));            
		}
	}

	static void RefreshUsername ()
	{
		username = AndroidMarketAccount.GetUserName();
	}

	void OnEnable()
	{
		if (dataStore != null)
		{
			dataStore.OnEnable();
		}
	}

	void OnDisable()
	{
		if (dataStore != null)
		{
			dataStore.OnDisable();
		}
	}
	
	void Update()
	{	
		if (dataStore!=null)
		{
			dataStore.Update();
		}
	}

	
	public static void ReadData(BackendRes ber) 
	{
		// This replaces the Awake username, including the editor test name, with
		// AndroidMarketAccount's value before every operation.
		RefreshUsername();
		
		if (dataStore == null) 
		{
			Debug.LogWarning("[SolnoLio] There is not backend for the current platform.");
			if (ber!=null) ber(false, "There is not backend for the current platform");
			return;
		}

		if (dataStore.IsAvailable())
		{
			if (dataStore.IsAvailable()) 
			{
                dataStore.ReadData(username, ber);
			} 
			else 
			{
				if(ber!=null) ber(false, "Cloud is not available");
			}
		}
		else
		{
			if(ber!=null) ber(false, "No network connection");
		}
	}
	
	public static void WriteData (string data, BackendRes ber)
	{
		WriteData(data, false, ber);
	}

	public static void WriteData (string data)
	{
		WriteData(data, false, null);
	}

	public static void WriteData (string data, bool force, BackendRes ber)
	{
		RefreshUsername();
		
		if (dataStore == null)
		{
			Debug.LogWarning("There is not backend for the current platform.");			
			if(ber!=null) ber(false, "There is not backend for the current platform");
			return;
		}

		if (dataStore.IsAvailable()) 
		{
			TimeSpan time = DateTime.Now - writeTimestamp;
			
			// Unforced writes within 300 seconds of the last sent one are dropped without calling
			// ber; a write 180 s after the previous one is skipped, one 301 s after is sent.
			if(force || time.TotalSeconds > 300)
			{
				// Counts string characters, not encoded bytes, summed over every write sent since
				// Awake.
				bytesWritten += data.Length;

                dataStore.WriteData (username, data, ber);

				// The timestamp is taken when the request is sent, not when it succeeds, so a
				// failed write still starts a new 300-second window.
				writeTimestamp = DateTime.Now;
			}
		}
		else
		{
			if(ber!=null) ber(false, "Cloud is not available");
		}
	}
	
	public static void RemoveData(BackendRes ber)
	{
		RefreshUsername();
		
		if (dataStore == null)
		{
			Debug.LogWarning("There is not backend for the current platform.");
			if(ber!=null) ber(false, "There is not backend for the current platform");
			return;
		}

		dataStore.RemoveData(username, ber);
	}
	
	public static bool IsAvailable ()
	{
		if (dataStore == null)
		{
			Debug.LogWarning("There is not backend for the current platform.");
			return false;
		}

		// Reads Instance, so this relies on Awake having run.
		if(Instance.isEnabled)
		{
			return dataStore.IsAvailable();
		}

		return false;	
	}
	
	public static bool IsUserAuthenticated ()
	{
		if (dataStore == null)
		{
			Debug.LogWarning("There is not backend for the current platform.");
			return false;
		}
		
		return dataStore.IsUserAuthenticated();
	}

	public void SetNewDataArrivedFromBackendCallback(OnNewDataArrivedFromDataStore cb)
	{
		onNewDataArrived = cb;
	}

	/// <summary>
	/// Registered with an iCloudDataStore in Awake; it forwards the change signal to whatever
	/// callback is currently set, or does nothing if none is set.
	/// </summary>
	private void onNewDataArrivedFromBackend()
	{
		if (onNewDataArrived!=null) onNewDataArrived();
	}
}
