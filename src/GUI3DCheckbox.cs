using System;
using UnityEngine;

/// <summary>
/// A checkbox: a click toggles it and raises CheckboxChangeEvent. Setting Checked from code raises
/// nothing. It starts as StartCheckStatus; the Mark object shows while it is checked.
/// </summary>
public class GUI3DCheckbox : GUI3DInteractiveObject
{
	public bool startCheckStatus;
	public GUI3DObject Mark;

	private bool isChecked;

	public event Action<GUI3DOnCheckboxChangeEvent> CheckboxChangeEvent;

	public bool StartCheckStatus
	{
		get { return startCheckStatus; }
		set { startCheckStatus = value; }
	}

	public bool Checked
	{
		get { return isChecked; }
		set
		{
			isChecked = value;
			if (Mark != null)
			{
				Mark.SetVisible(value);
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
		Checked = startCheckStatus;
	}

	public override void OnClick(Vector3 position)
	{
		if (!IsEnabled())
		{
			return;
		}
		base.OnClick(position);
		Checked = !isChecked;
		if (CheckboxChangeEvent != null)
		{
			GUI3DOnCheckboxChangeEvent evt = new GUI3DOnCheckboxChangeEvent();
			evt.Target = this;
			evt.Checked = isChecked;
			CheckboxChangeEvent(evt);
		}
	}
}
