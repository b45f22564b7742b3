using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client of the game's own backend, which keeps the saved game per user name. Each call starts a
/// WWW request; Update (called every frame by GarvaRoDataStore) answers the finished ones: true
/// and the reply text, or false and the error. The backend is not part of this build: the address
/// is a placeholder, so every request ends in the error path.
/// </summary>
public class WebDataStore
{
	private const string url = "REPLACE_WITH_WEB_DATA_STORE_URL";

	private static WebDataStore instance;

	private List<Request> requests = new List<Request>();

	public static WebDataStore Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new WebDataStore();
			}
			return instance;
		}
	}

	public void ReadData(string username, Action<bool, string> onReadDataDone)
	{
		this.Send("read", username, string.Empty, onReadDataDone);
	}

	public void WriteData(string username, string data, Action<bool, string> onWriteDataDone)
	{
		this.Send("write", username, data, onWriteDataDone);
	}

	public void RemoveData(string username, Action<bool, string> onRemoveData)
	{
		this.Send("remove", username, string.Empty, onRemoveData);
	}

	public void Update()
	{
		for (int i = 0; i < this.requests.Count; i++)
		{
			Request request = this.requests[i];
			if (request.www.isDone)
			{
				this.requests.RemoveAt(i);
				i--;
				if (!string.IsNullOrEmpty(request.www.error))
				{
					request.onDone(false, request.www.error);
				}
				else
				{
					request.onDone(true, request.www.text);
				}
			}
		}
	}

	private void Send(string action, string username, string data, Action<bool, string> onDone)
	{
		Request request = new Request();
		request.www = new WWW(url + "?action=" + action + "&user=" + Uri.EscapeDataString(username) + "&data=" + Uri.EscapeDataString(data));
		request.onDone = onDone;
		this.requests.Add(request);
	}

	private class Request
	{
		public WWW www;

		public Action<bool, string> onDone;
	}
}
