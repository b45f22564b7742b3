/*
 * Keeps the whole save as one string under the key "data" in the iCloud key-value store. Reads,
 * writes and removes act at once through iCloudBinding and report to ber before returning, always
 * with success true. OnEnable subscribes to store-change events and asks for a synchronize, and
 * each change fires the new-data callback.
 */
using UnityEngine;
using System.Collections;

public class iCloudDataStore : iDataStore
{
	OnNewDataArrivedFromDataStore onNewDataArrived;

	public void OnEnable()
	{
		Debug.Log ("iCloudDataStore.OnEnable");

		iCloudManager.keyValueStoreDidChangeEvent += keyValueStoreDidChangeEvent;
		iCloudBinding.synchronize();
	}

	public void OnDisable()
	{
		Debug.Log ("iCloudDataStore.OnDisable");

		iCloudManager.keyValueStoreDidChangeEvent -= keyValueStoreDidChangeEvent;
	}

	public void Update()
	{
	}
	
	public void ReadData(string username, BackendRes ber) 
	{
		iCloudBinding.synchronize();  

		string data = iCloudBinding.stringForKey("data");

		if (ber==null) Debug.Log ("ber is null");
		if (ber!=null) ber(true, data);
	}

    public void WriteData(string username, string data, BackendRes ber) 
	{
		iCloudBinding.setString(data, "data");
		// Success is reported without checking iCloud availability, and the result string is
		// empty.
		if (ber!=null) ber(true, string.Empty);
    }

    public bool IsAvailable()
    {
        return iCloudBinding.isiCloudAvailable();
    }

	public void RemoveData(string username, BackendRes ber) 
	{
		iCloudBinding.removeObjectForKey("data");
		if (ber!=null) ber(true, string.Empty);
	}

	public bool IsUserAuthenticated()
	{
		return iCloudBinding.isiCloudAvailable();
	}

	public void SetTestUserName(string un)
	{}

	/// <summary>
	/// The list of changed keys is ignored; any change to the store triggers the callback.
	/// </summary>
	private void keyValueStoreDidChangeEvent(ArrayList keys)
	{
		if (onNewDataArrived!=null) onNewDataArrived();
	}

	public void SetNewDataArrivedFromDataStoreCallback(OnNewDataArrivedFromDataStore cb)
	{
		onNewDataArrived = cb;
	}

}
