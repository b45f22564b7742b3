using System.Collections.Generic;

/// <summary>
/// Sends game events by name to the handlers listening for that name. A listener added with
/// persistent false belongs to its scene object: once that object is destroyed it is dropped
/// instead of called. Persistent listeners (objects kept across levels) are always called.
/// </summary>
public class GameEventDispatcher
{
	private class Listener
	{
		public OnGameEvent Handler;
		public bool Persistent;
	}

	private static Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();

	public static void AddListener(string eventName, OnGameEvent handler)
	{
		AddListener(eventName, handler, false);
	}

	public static void AddListener(string eventName, OnGameEvent handler, bool persistent)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			list = new List<Listener>();
			listeners[eventName] = list;
		}
		Listener listener = new Listener();
		listener.Handler = handler;
		listener.Persistent = persistent;
		list.Add(listener);
	}

	public static void RemoveListener(string eventName, OnGameEvent handler)
	{
		List<Listener> list;
		if (listeners.TryGetValue(eventName, out list))
		{
			list.RemoveAll(l => l.Handler == handler);
		}
	}

	public static void Dispatch(object sender, GameEvent e)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(e.Name, out list))
		{
			return;
		}
		// A copy, so handlers may add or remove listeners while the event is sent.
		foreach (Listener listener in list.ToArray())
		{
			UnityEngine.Object owner = listener.Handler.Target as UnityEngine.Object;
			if (!listener.Persistent && owner is UnityEngine.Object && owner == null)
			{
				list.Remove(listener);
				continue;
			}
			listener.Handler(sender, e);
		}
	}
}
