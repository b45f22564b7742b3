using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the scene's popups by name, one at a time: a popup asked for while another is showing
/// waits in a queue. The popups are the GUI3DPopup objects under the same root as this manager.
/// Closing a popup reports the result to the popup's CloseEvent, then to the callback given with
/// ShowPopup, then to the callbacks added with AddClosePopUpCallback.
/// </summary>
public class GUI3DPopupManager : MonoBehaviour
{
	/// <summary>
	/// Yes is the positive answer (value 0); the other positive names the callers use (Ok, OK,
	/// Positive, Success, DONE, Retry, Button_1...) are the same answer. No and Cancel are apart.
	/// </summary>
	public enum PopupResult
	{
		Yes = 0,
		No = 1,
		Cancel = 2,
		Ok = Yes,
		OK = Yes,
		Positive = Yes,
		RESULT_YES = Yes,
		BUTTON_YES = Yes,
		Button_1 = Yes,
		Success = Yes,
		DONE = Yes,
		ClosedByOk = Yes,
		Retry = Yes
	}

	public delegate void OnCloseCallback(PopupResult result);

	private static GUI3DPopupManager instance;

	public static GUI3DPopupManager Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Called each time a popup is shown.
	/// </summary>
	public event Action OnShowPopup;

	private class Request
	{
		public string Name;
		public string Text;
		public string Title;
		public GUI3DSkinType Icon = GUI3DSkinType.None;
		public OnCloseCallback Callback;
		public object[] Params;
	}

	private readonly Queue<Request> queue = new Queue<Request>();
	private readonly List<Action<PopupResult>> closeCallbacks = new List<Action<PopupResult>>();
	private Dictionary<string, GUI3DPopup> popups;
	private GUI3DPopup currentPopup;
	private string currentPopupName;
	private OnCloseCallback currentCallback;

	public GUI3DPopup CurrentPopup
	{
		get { return currentPopup; }
	}

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		// Popups left enabled in the scene are not showing.
		FindPopups();
		foreach (GUI3DPopup popup in popups.Values)
		{
			if (popup != currentPopup && popup.gameObject.activeSelf)
			{
				popup.gameObject.SetActive(false);
			}
		}
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public string CurrentPopupName()
	{
		return currentPopup != null ? currentPopupName : null;
	}

	public bool HasQueuedPopUps()
	{
		return queue.Count > 0;
	}

	/// <summary>
	/// Adds a callback for the close of the popup now showing.
	/// </summary>
	public void AddClosePopUpCallback(Action<PopupResult> callback)
	{
		closeCallbacks.Add(callback);
	}

	// ---- ShowPopup: the name, then what the callers give ----

	public void ShowPopup(string name)
	{
		Show(name, null, null, GUI3DSkinType.None, null, null);
	}

	public void ShowPopup(string name, string text)
	{
		Show(name, text, null, GUI3DSkinType.None, null, null);
	}

	public void ShowPopup(string name, string text, string title)
	{
		Show(name, text, title, GUI3DSkinType.None, null, null);
	}

	public void ShowPopup(string name, OnCloseCallback callback)
	{
		Show(name, null, null, GUI3DSkinType.None, callback, null);
	}

	public void ShowPopup(string name, string text, OnCloseCallback callback)
	{
		Show(name, text, null, GUI3DSkinType.None, callback, null);
	}

	public void ShowPopup(string name, string text, string title, OnCloseCallback callback)
	{
		Show(name, text, title, GUI3DSkinType.None, callback, null);
	}

	public void ShowPopup(string name, object[] args)
	{
		Show(name, null, null, GUI3DSkinType.None, null, args);
	}

	public void ShowPopup(string name, OnCloseCallback callback, object[] args)
	{
		Show(name, null, null, GUI3DSkinType.None, callback, args);
	}

	/// <summary>
	/// The count is the popup's only parameter.
	/// </summary>
	public void ShowPopup(string name, int count)
	{
		Show(name, null, null, GUI3DSkinType.None, null, new object[] { count });
	}

	public void ShowPopup(string name, OnCloseCallback callback, int count)
	{
		Show(name, null, null, GUI3DSkinType.None, callback, new object[] { count });
	}

	public void ShowPopup(string name, GUI3DSkinType icon)
	{
		Show(name, null, null, icon, null, null);
	}

	public void ShowPopup(string name, GUI3DSkinType icon, OnCloseCallback callback, object[] args)
	{
		Show(name, null, null, icon, callback, args);
	}

	public void ShowPopup(string name, string text, string title, GUI3DSkinType icon)
	{
		Show(name, text, title, icon, null, null);
	}

	public void ShowPopup(string name, string text, string title, GUI3DSkinType icon, OnCloseCallback callback)
	{
		Show(name, text, title, icon, callback, null);
	}

	public void ShowPopup(string name, string text, string title, OnCloseCallback callback, object[] args)
	{
		Show(name, text, title, GUI3DSkinType.None, callback, args);
	}

	public void ShowPopup(string name, string text, string title, GUI3DSkinType icon, object[] args)
	{
		Show(name, text, title, icon, null, args);
	}

	public void ShowPopup(string name, string text, string title, GUI3DSkinType icon, OnCloseCallback callback, object[] args)
	{
		Show(name, text, title, icon, callback, args);
	}

	private void Show(string name, string text, string title, GUI3DSkinType icon, OnCloseCallback callback, object[] args)
	{
		Request r = new Request();
		r.Name = name;
		r.Text = text;
		r.Title = title;
		r.Icon = icon;
		r.Callback = callback;
		r.Params = args;
		if (currentPopup != null)
		{
			queue.Enqueue(r);
			return;
		}
		Show(r);
	}

	private void Show(Request r)
	{
		GUI3DPopup popup = GetPopup(r.Name);
		if (popup == null)
		{
			Debug.Log("GUI3DPopupManager: no popup " + r.Name);
			return;
		}
		currentPopup = popup;
		currentPopupName = r.Name;
		currentCallback = r.Callback;
		popup.Open(r.Text, r.Title, r.Icon, r.Params);
		if (OnShowPopup != null)
		{
			OnShowPopup();
		}
	}

	// ---- closing ----

	public void CloseCurrentPopup(PopupResult result)
	{
		CloseCurrentPopup(result, false);
	}

	/// <summary>
	/// Closes the popup showing; callback is called after the popup's own ones.
	/// </summary>
	public void CloseCurrentPopup(PopupResult result, OnCloseCallback callback)
	{
		if (currentPopup != null)
		{
			ClosePopup(currentPopup, result, callback);
		}
	}

	/// <summary>
	/// Closes the popup showing; with clearQueue the popups waiting are dropped too.
	/// </summary>
	public void CloseCurrentPopup(PopupResult result, bool clearQueue)
	{
		if (clearQueue)
		{
			queue.Clear();
		}
		if (currentPopup != null)
		{
			ClosePopup(currentPopup, result, null);
		}
	}

	/// <summary>
	/// Closes popup (the one showing) with result, then shows the next one waiting.
	/// </summary>
	public void ClosePopup(GUI3DPopup popup, PopupResult result, OnCloseCallback callback)
	{
		if (popup != currentPopup)
		{
			return;
		}
		OnCloseCallback own = currentCallback;
		List<Action<PopupResult>> others = new List<Action<PopupResult>>(closeCallbacks);
		currentPopup = null;
		currentPopupName = null;
		currentCallback = null;
		closeCallbacks.Clear();

		popup.Hide(result);
		if (own != null)
		{
			own(result);
		}
		if (callback != null)
		{
			callback(result);
		}
		foreach (Action<PopupResult> other in others)
		{
			other(result);
		}
		while (currentPopup == null && queue.Count > 0)
		{
			Show(queue.Dequeue());
		}
	}

	private GUI3DPopup GetPopup(string name)
	{
		if (popups == null || !popups.ContainsKey(name) || popups[name] == null)
		{
			FindPopups();
		}
		GUI3DPopup popup;
		popups.TryGetValue(name, out popup);
		return popup;
	}

	private void FindPopups()
	{
		popups = new Dictionary<string, GUI3DPopup>();
		foreach (GUI3DPopup popup in transform.root.GetComponentsInChildren<GUI3DPopup>(true))
		{
			popups[popup.name] = popup;
		}
	}
}
