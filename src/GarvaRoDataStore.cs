/*
 * Forwards reads and writes to the WebDataStore singleton and rejects a null username with a
 * failure callback. Update drives WebDataStore.Instance each frame when it exists, and the
 * availability and authentication checks always return true.
 */
using UnityEngine;

public class GarvaRoDataStore : iDataStore
{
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
		// Only null is rejected; an empty username is passed on to WebDataStore.
		if (username==null)
		{
			Debug.Log("The userName of GarvaRoDataStore is not set");
			if (ber!=null) ber(false, "The userName of GarvaRoDataStore is not set");
			return;
		}

		// The lambda relays the result and lets ber be null without throwing.
		WebDataStore.Instance.ReadData(username, (res, str) => { if (ber!=null) ber(res, str); });
	}

	public void WriteData(string username, string data, BackendRes ber) 
	{
		if (username==null)
		{
			Debug.Log("The userName of GarvaRoDataStore is not set");
			if (ber!=null) ber(false, "The userName of GarvaRoDataStore is not set");
			return;
		}

		WebDataStore.Instance.WriteData(username, data, (res, str) => { if (ber!=null) ber(res, str); });
	}

	/// <summary>
	/// Reports failure to ber at once, before the web store answers. That answer is ignored.
	/// </summary>
	public void RemoveData(string username, BackendRes ber) 
	{
		Debug.LogError("RemoveData is NOT yet supported");
		// A no-op callback is passed so that the web store's own answer is discarded.
		WebDataStore.Instance.RemoveData(username, (res, str) => { });
		if (ber!=null) ber(false, string.Empty);
	}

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
}
