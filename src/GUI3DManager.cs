using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the interface: its screens are the GUI3D objects under its root (found also while hidden),
/// shown and hidden by name; its transitions are run by the GUI3DTransitionManager beside it. Each
/// frame it takes the touches (or, without touches, mouse button 0) from Input and sends them to
/// the interactive object under them: press, drag while held, then click and release when let go
/// over it (let go elsewhere, a draggable object is still released, another only has its drag
/// cancelled). Interface units are screen pixels, as Input.mousePosition: an object is hit inside
/// the rectangle of Size() centred on RealPosition(); of several, the nearest (lowest z) wins.
/// While a popup shows, only the objects in it take input.
/// </summary>
public class GUI3DManager : MonoBehaviorSingleton<GUI3DManager>
{
	private const int MouseId = -1;

	private readonly Dictionary<int, GUI3DInteractiveObject> pressed = new Dictionary<int, GUI3DInteractiveObject>();
	private readonly Dictionary<int, Vector3> lastPositions = new Dictionary<int, Vector3>();
	private readonly List<GUI3D> initialized = new List<GUI3D>();
	private GUI3DTransitionManager transitionManager;
	private float deltaTime;
	private float lastRealtime = -1f;
	private string activeTabName;

	/// <summary>
	/// Seconds since the last frame on the interface clock, which runs on while the game is paused
	/// (Time.timeScale 0).
	/// </summary>
	public float DeltaTime
	{
		get { return deltaTime; }
	}

	public GUI3DTransitionManager TransitionManager
	{
		get
		{
			if (transitionManager == null)
			{
				transitionManager = GetComponent<GUI3DTransitionManager>();
			}
			return transitionManager;
		}
	}

	/// <summary>
	/// The tab a tab control opens the next time it is enabled.
	/// </summary>
	public string SetActiveTabName
	{
		get { return activeTabName; }
		set { activeTabName = value; }
	}

	private void Start()
	{
		foreach (GUI3D gui in Screens())
		{
			InitGUI(gui);
		}
	}

	protected override void Destroy()
	{
		foreach (GUI3D gui in initialized)
		{
			if (gui != null)
			{
				gui.DestroyObjects();
			}
		}
		initialized.Clear();
	}

	private void Update()
	{
		float now = Time.realtimeSinceStartup;
		deltaTime = lastRealtime < 0f ? 0f : now - lastRealtime;
		lastRealtime = now;

		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				Vector3 pos = touch.position;
				switch (touch.phase)
				{
					case TouchPhase.Began:
						Press(touch.fingerId, pos);
						break;
					case TouchPhase.Moved:
					case TouchPhase.Stationary:
						Move(touch.fingerId, pos);
						break;
					case TouchPhase.Ended:
						Release(touch.fingerId, pos, true);
						break;
					case TouchPhase.Canceled:
						Release(touch.fingerId, pos, false);
						break;
				}
			}
		}
		else
		{
			Vector3 pos = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				Press(MouseId, pos);
			}
			else if (Input.GetMouseButton(0))
			{
				Move(MouseId, pos);
			}
			if (Input.GetMouseButtonUp(0))
			{
				Release(MouseId, pos, true);
			}
		}
	}

	// ---- screens ----

	public GUI3D GetGUI(string name)
	{
		foreach (GUI3D gui in Screens())
		{
			if (gui.name == name)
			{
				return gui;
			}
		}
		return null;
	}

	public bool IsActive(string name)
	{
		GUI3D gui = GetGUI(name);
		return gui != null && gui.gameObject.activeSelf;
	}

	public void Activate(string name)
	{
		Activate(name, false, false);
	}

	/// <summary>
	/// Shows the screen and returns it (null when there is none). startIntro also starts the intros
	/// of its transitions that do not start by themselves on enable; refreshPad lets the pad
	/// controller pick its selection again on the new screen.
	/// </summary>
	public GUI3D Activate(string name, bool startIntro, bool refreshPad)
	{
		GUI3D gui = GetGUI(name);
		if (gui == null)
		{
			Debug.Log("GUI3DManager: no screen " + name);
			return null;
		}
		InitGUI(gui);
		gui.gameObject.SetActive(true);
		if (startIntro)
		{
			foreach (GUI3DTransition transition in gui.GetComponentsInChildren<GUI3DTransition>())
			{
				if (transition.Enabled && !transition.StartOnEnable)
				{
					transition.StartIntroTransition();
				}
			}
		}
		if (refreshPad)
		{
			GUI3DPadController pad = GetComponent<GUI3DPadController>();
			if (pad != null)
			{
				pad.Refresh();
			}
		}
		return gui;
	}

	public void Deactivate(string name)
	{
		GUI3D gui = GetGUI(name);
		if (gui != null)
		{
			gui.gameObject.SetActive(false);
		}
	}

	private GUI3D[] Screens()
	{
		return transform.root.GetComponentsInChildren<GUI3D>(true);
	}

	private void InitGUI(GUI3D gui)
	{
		if (!initialized.Contains(gui))
		{
			initialized.Add(gui);
			gui.InitObjects();
		}
	}

	// ---- transitions ----

	public void ExecuteTransition(string name)
	{
		TransitionManager.ExecuteTransition(name);
	}

	/// <summary>
	/// enqueue: a transition asked for while another runs waits for it instead of being dropped.
	/// </summary>
	public void ExecuteTransition(string name, bool enqueue)
	{
		TransitionManager.ExecuteTransition(name, enqueue);
	}

	/// <summary>
	/// The callback gets true when the transition has ended, false when it could not run.
	/// </summary>
	public void ExecuteTransition(string name, GUI3DTransitionManager.OnTransitionExecEnd callback, bool enqueue = false)
	{
		TransitionManager.ExecuteTransition(name, callback, enqueue);
	}

	/// <summary>
	/// Forgets the states that restore (Back) transitions would return to.
	/// </summary>
	public void ClearCallStack()
	{
		TransitionManager.ClearCallStack();
	}

	// ---- input ----

	/// <summary>
	/// Whether the object takes input now: live, shown, enabled, checking events and, while a popup
	/// shows, in that popup.
	/// </summary>
	internal bool Accepts(GUI3DInteractiveObject obj)
	{
		if (obj == null || !obj.enabled || !obj.gameObject.activeInHierarchy || !obj.IsVisible() || !obj.IsEnabled() || !obj.CheckEventsEnabled())
		{
			return false;
		}
		GUI3DPopup popup = GUI3DPopupManager.Instance != null ? GUI3DPopupManager.Instance.CurrentPopup : null;
		if (popup != null)
		{
			for (Transform t = obj.transform; t != null; t = t.parent)
			{
				if (t == popup.transform)
				{
					return true;
				}
			}
			return false;
		}
		return true;
	}

	internal static bool Contains(GUI3DInteractiveObject obj, Vector3 position)
	{
		Vector3 centre = obj.RealPosition();
		Vector3 size = obj.Size();
		return Mathf.Abs(position.x - centre.x) <= size.x * 0.5f && Mathf.Abs(position.y - centre.y) <= size.y * 0.5f;
	}

	/// <summary>
	/// The object that takes input at that screen position, or null.
	/// </summary>
	internal GUI3DInteractiveObject ObjectAt(Vector3 position)
	{
		GUI3DInteractiveObject found = null;
		foreach (GUI3DInteractiveObject obj in GUI3DInteractiveObject.Live)
		{
			if (Accepts(obj) && Contains(obj, position) && (found == null || obj.RealPosition().z <= found.RealPosition().z))
			{
				found = obj;
			}
		}
		return found;
	}

	private void Press(int id, Vector3 position)
	{
		GUI3DInteractiveObject obj = ObjectAt(position);
		if (obj != null)
		{
			pressed[id] = obj;
			lastPositions[id] = position;
			obj.OnPress(position);
		}
	}

	private void Move(int id, Vector3 position)
	{
		GUI3DInteractiveObject obj;
		if (!pressed.TryGetValue(id, out obj) || obj == null)
		{
			return;
		}
		Vector3 last = lastPositions[id];
		lastPositions[id] = position;
		if (obj.IsDraggeable() && position != last)
		{
			obj.OnDrag(position - last);
		}
		bool inside = Contains(obj, position);
		if (inside && !obj.IsRolledOver())
		{
			obj.OnMouseIn();
		}
		else if (!inside && obj.IsRolledOver())
		{
			obj.OnMouseOut();
		}
	}

	private void Release(int id, Vector3 position, bool completed)
	{
		GUI3DInteractiveObject obj;
		if (!pressed.TryGetValue(id, out obj))
		{
			return;
		}
		pressed.Remove(id);
		lastPositions.Remove(id);
		if (obj == null)
		{
			return;
		}
		bool inside = completed && Contains(obj, position);
		if (inside || (completed && obj.IsDraggeable()))
		{
			if (inside)
			{
				obj.OnClick(position);
			}
			obj.OnRelease();
		}
		else
		{
			obj.OnCancelDrag();
		}
	}
}
