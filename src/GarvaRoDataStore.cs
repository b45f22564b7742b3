using UnityEngine;

/// <summary>
/// Backend for the game's own web store. It forwards each call to WebDataStore.Instance and relays
/// the answer.
/// </summary>
public class GarvaRoDataStore : iDataStore
{
	/// <summary>
	/// One slot for all requests. Each read or write replaces the callback of any request still
	/// pending.
	/// </summary>
	BackendRes cb;

	public void OnEnable()
	{	
	}

	public void OnDisable()
	{		
	}

	public void Update()
	{
		if(WebDataStore.Instance != null)
		{			
			WebDataStore.Instance.Update();
		}
	}

	public void ReadData(string username, BackendRes ber) 
	{
		if (username==null)
		{
			Debug.Log("The userName of GarvaRoDataStore is not set");
			if (ber!=null) ber(false, "The userName of GarvaRoDataStore is not set");
			return;
		}

		cb = ber;
		WebDataStore.Instance.ReadData(username, onReadDataDone);
	}

	public void WriteData(string username, string data, BackendRes ber) 
	{
		if (username==null)
		{
			Debug.Log("The userName of GarvaRoDataStore is not set");
			if (ber!=null) ber(false, "The userName of GarvaRoDataStore is not set");
			return;
		}

		cb = ber;
		WebDataStore.Instance.WriteData(username, data, onWriteDataDone);
	}

	/// <summary>
	/// Reports failure to ber at once, before the web store answers. That answer goes to whatever
	/// callback is in cb.
	/// </summary>
	public void RemoveData(string username, BackendRes ber) 
	{
		Debug.LogError("RemoveData is NOT yet supported");
		WebDataStore.Instance.RemoveData(username, onRemoveData);
		if (ber!=null) ber(false, string.Empty);
	}

	/// <summary>
	/// Always reports available and authenticated, so failures show only through the callbacks.
	/// </summary>
	public bool IsAvailable()
	{
		return true;
	}

	public bool IsUserAuthenticated()
	{
		return true;
	}

	public void SetTestUserName(string un)
	{}
	
	//**** Private
	
	private void onReadDataDone(bool res, string  str)
	{
		if (cb!=null) cb(res, str);
	}

	private void onWriteDataDone(bool res, string str)
	{
		if (cb!=null) cb(res, str);
	}

	private void onRemoveData(bool res, string str)
	{
		if (cb!=null) cb(res, str);
	}
}
