using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An interface object that takes input. GUI3DManager hit-tests the enabled ones against the
/// touches and the mouse and calls OnPress, OnDrag, OnRelease and OnClick; each raises its event to
/// the subscribed handlers. A disabled object (SetEnable(false)), or one whose CheckEvents is off,
/// takes no input, and a disabled one raises nothing even when called by code.
/// </summary>
public class GUI3DInteractiveObject : GUI3DObject, IGUI3DInteractiveObject
{
	public delegate void OnClickEvent(GUI3DOnClickEvent evt);
	public delegate void OnPressEvent(GUI3DOnPressEvent evt);
	public delegate void OnReleaseEvent(GUI3DOnReleaseEvent evt);

	/// <summary>
	/// The interactive objects enabled now, in the order they were enabled.
	/// </summary>
	internal static readonly List<GUI3DInteractiveObject> Live = new List<GUI3DInteractiveObject>();

	public bool interactive = true;
	public bool checkEvents = true;
	public bool Draggable;

	public event OnPressEvent PressEvent;
	public event OnReleaseEvent ReleaseEvent;
	public event OnClickEvent ClickEvent;
	public event Action<GUI3DOnDragEvent> DragEvent;

	private bool rolledOver;

	/// <summary>
	/// Off: the manager does not send input to this object.
	/// </summary>
	public bool CheckEvents
	{
		get { return checkEvents; }
		set { checkEvents = value; }
	}

	public override void OnEnable()
	{
		base.OnEnable();
		if (!Live.Contains(this))
		{
			Live.Add(this);
		}
	}

	private void OnDisable()
	{
		Live.Remove(this);
		rolledOver = false;
	}

	public void SetEnable(bool enable)
	{
		interactive = enable;
	}

	public bool IsEnabled()
	{
		return interactive;
	}

	public bool CheckEventsEnabled()
	{
		return checkEvents;
	}

	public bool IsDraggeable()
	{
		return Draggable;
	}

	public bool IsRolledOver()
	{
		return rolledOver;
	}

	public void OnMouseIn()
	{
		rolledOver = true;
	}

	public void OnMouseOut()
	{
		rolledOver = false;
	}

	public virtual void OnPress(Vector3 position)
	{
		if (!interactive)
		{
			return;
		}
		rolledOver = true;
		if (PressEvent != null)
		{
			GUI3DOnPressEvent evt = new GUI3DOnPressEvent();
			evt.Target = this;
			evt.Name = name;
			evt.Position = position;
			PressEvent(evt);
		}
	}

	/// <summary>
	/// A draggable object follows the drag: it moves by the distance moved.
	/// </summary>
	public virtual void OnDrag(Vector3 relativePosition)
	{
		if (!interactive)
		{
			return;
		}
		if (Draggable)
		{
			transform.position += new Vector3(relativePosition.x, relativePosition.y, 0f);
		}
		if (DragEvent != null)
		{
			GUI3DOnDragEvent evt = new GUI3DOnDragEvent();
			DragEvent(evt);
		}
	}

	public virtual void OnCancelDrag()
	{
		rolledOver = false;
	}

	public virtual void OnRelease()
	{
		if (!interactive)
		{
			return;
		}
		rolledOver = false;
		if (ReleaseEvent != null)
		{
			GUI3DOnReleaseEvent evt = new GUI3DOnReleaseEvent();
			evt.Target = this;
			evt.Name = name;
			ReleaseEvent(evt);
		}
	}

	public virtual void OnClick(Vector3 position)
	{
		if (!interactive)
		{
			return;
		}
		if (ClickEvent != null)
		{
			GUI3DOnClickEvent evt = new GUI3DOnClickEvent();
			ClickEvent(evt);
		}
	}

	public void OnSelected()
	{
	}

	public void OnUnselected()
	{
	}
}
