using UnityEngine;

/// <summary>
/// A tab of a GUI3DTabControl: clicking it switches the control to it; Content is what the tab
/// shows while it is the active one.
/// </summary>
public class GUI3DTab : GUI3DButton
{
	public GameObject Content;

	public override void OnClick(Vector3 position)
	{
		if (!IsEnabled())
		{
			return;
		}
		base.OnClick(position);
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			GUI3DTabControl control = t.GetComponent<GUI3DTabControl>();
			if (control != null)
			{
				control.SwitchToTab(name);
				break;
			}
		}
	}
}
