using System;
using UnityEngine;

/// <summary>
/// A group of checkboxes (its children) of which one is checked: checking one unchecks the others
/// and raises OptionChangedEvent; the checked one cannot be unchecked by clicking it.
/// </summary>
public class GUI3DOption : MonoBehaviour
{
	public event Action<GUI3DOnOptionChangedEvent> OptionChangedEvent;

	private GUI3DCheckbox[] checkboxes;

	private void OnEnable()
	{
		checkboxes = GetComponentsInChildren<GUI3DCheckbox>(true);
		foreach (GUI3DCheckbox checkbox in checkboxes)
		{
			checkbox.CheckboxChangeEvent += OnCheckboxChange;
		}
	}

	private void OnDisable()
	{
		foreach (GUI3DCheckbox checkbox in checkboxes)
		{
			if (checkbox != null)
			{
				checkbox.CheckboxChangeEvent -= OnCheckboxChange;
			}
		}
	}

	private void OnCheckboxChange(GUI3DOnCheckboxChangeEvent evt)
	{
		if (!evt.Checked)
		{
			evt.Target.Checked = true;
			return;
		}
		foreach (GUI3DCheckbox checkbox in checkboxes)
		{
			if (checkbox != evt.Target)
			{
				checkbox.Checked = false;
			}
		}
		if (OptionChangedEvent != null)
		{
			GUI3DOnOptionChangedEvent change = new GUI3DOnOptionChangedEvent();
			change.ActiveCheckbox = evt.Target;
			OptionChangedEvent(change);
		}
	}
}
