using UnityEngine;

/// <summary>
/// Drives the interface with a game pad, beside the GUI3DManager. Once the stick has moved, one
/// interactive object is selected: pushing the stick selects the nearest one in that direction and
/// the fire button (joystick button 0) presses, clicks and releases it. When the selection is lost
/// (its object gone or hidden) it is picked again: the OnPadRefreshed handlers (the popup ones while
/// a popup shows) may choose it with ForceSelect, else the first object that takes input is taken.
/// </summary>
public class GUI3DPadController : MonoBehaviorSingletonGUI3D<GUI3DPadController>
{
	public delegate void OnPadRefreshed();

	public event OnPadRefreshed OnPadRefreshedEvent;
	public event OnPadRefreshed OnPadRefreshedPopupEvent;

	/// <summary>
	/// How far the stick must go to count as pushed.
	/// </summary>
	public float StickThreshold = 0.5f;

	private GUI3DInteractiveObject selected;
	private bool movedStick;
	private bool stickHeld;

	public static bool CheckPadFire()
	{
		return Input.GetKeyDown(KeyCode.JoystickButton0);
	}

	/// <summary>
	/// Whether the pad is in use: the stick has moved since the start.
	/// </summary>
	public bool HasMovedStick()
	{
		return movedStick;
	}

	public void ForceSelect(GUI3DButton button)
	{
		Select(button);
	}

	private void Update()
	{
		Vector2 stick = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		bool pushed = stick.magnitude >= StickThreshold;
		if (pushed && !stickHeld)
		{
			movedStick = true;
			if (Selectable(selected))
			{
				MoveSelection(stick);
			}
		}
		stickHeld = pushed;

		if (movedStick && !Selectable(selected))
		{
			Refresh();
		}
		if (movedStick && CheckPadFire() && Selectable(selected))
		{
			GUI3DInteractiveObject obj = selected;
			Vector3 pos = obj.RealPosition();
			obj.OnPress(pos);
			obj.OnClick(pos);
			obj.OnRelease();
		}
	}

	/// <summary>
	/// Picks the selection again for what is on screen now.
	/// </summary>
	public void Refresh()
	{
		Select(null);
		bool popup = GUI3DPopupManager.Instance != null && GUI3DPopupManager.Instance.CurrentPopup != null;
		OnPadRefreshed handlers = popup ? OnPadRefreshedPopupEvent : OnPadRefreshedEvent;
		if (handlers != null)
		{
			handlers();
		}
		if (!Selectable(selected))
		{
			foreach (GUI3DInteractiveObject obj in GUI3DInteractiveObject.Live)
			{
				if (Selectable(obj))
				{
					Select(obj);
					break;
				}
			}
		}
	}

	private void MoveSelection(Vector2 direction)
	{
		Vector3 from = selected.RealPosition();
		GUI3DInteractiveObject best = null;
		float bestDistance = float.MaxValue;
		foreach (GUI3DInteractiveObject obj in GUI3DInteractiveObject.Live)
		{
			if (obj == selected || !Selectable(obj))
			{
				continue;
			}
			Vector2 offset = obj.RealPosition() - from;
			if (offset.magnitude > 0f && Vector2.Dot(offset.normalized, direction.normalized) > 0.5f && offset.magnitude < bestDistance)
			{
				best = obj;
				bestDistance = offset.magnitude;
			}
		}
		if (best != null)
		{
			Select(best);
		}
	}

	private void Select(GUI3DInteractiveObject obj)
	{
		if (selected != null)
		{
			selected.OnUnselected();
		}
		selected = obj;
		if (selected != null)
		{
			selected.OnSelected();
		}
	}

	private static bool Selectable(GUI3DInteractiveObject obj)
	{
		return obj != null && MonoBehaviorSingleton<GUI3DManager>.IsAvailable() && MonoBehaviorSingleton<GUI3DManager>.Instance.Accepts(obj);
	}
}
