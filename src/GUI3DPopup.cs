using System;
using UnityEngine;

/// <summary>
/// A popup: an interface object kept inactive until GUI3DPopupManager shows it by its name. Its
/// Params, text, title and icon are set before it is enabled, so its components read them in
/// OnEnable. A button inside it named after a PopupResult (Yes, No, Cancel, Ok...) closes it with
/// that result.
/// </summary>
public class GUI3DPopup : MonoBehaviour
{
	public GUI3DText Title;
	public GUI3DText TextField;
	public GUI3DObject Icon;

	/// <summary>
	/// Called with the result when the popup closes, while it is still enabled.
	/// </summary>
	public event Action<GUI3DPopupManager.PopupResult> CloseEvent;

	private object[] popupParams;
	private bool isShowing;
	private GUI3DButton[] buttons;

	public object[] Params
	{
		get { return popupParams; }
	}

	public bool IsShowing
	{
		get { return isShowing; }
	}

	private void OnDestroy()
	{
		if (buttons != null)
		{
			foreach (GUI3DButton button in buttons)
			{
				if (button != null)
				{
					button.ReleaseEvent -= OnButtonRelease;
				}
			}
		}
	}

	private void OnButtonRelease(GUI3DOnReleaseEvent evt)
	{
		GUI3DPopupManager.PopupResult result;
		if (isShowing && evt.Target != null && Enum.TryParse<GUI3DPopupManager.PopupResult>(evt.Target.name, out result))
		{
			Close(result);
		}
	}

	/// <summary>
	/// Closes this popup through the popup manager.
	/// </summary>
	public void Close(GUI3DPopupManager.PopupResult result)
	{
		GUI3DPopupManager.Instance.ClosePopup(this, result, null);
	}

	/// <summary>
	/// Sets what the popup shows (empty text or title and GUI3DSkinType.None leave the scene's own)
	/// and enables it.
	/// </summary>
	public void Open(string text, string title, GUI3DSkinType icon, object[] args)
	{
		if (buttons == null)
		{
			buttons = GetComponentsInChildren<GUI3DButton>(true);
			foreach (GUI3DButton button in buttons)
			{
				button.ReleaseEvent += OnButtonRelease;
			}
		}
		popupParams = args;
		if (!string.IsNullOrEmpty(text) && TextField != null)
		{
			TextField.Text = text;
		}
		if (!string.IsNullOrEmpty(title) && Title != null)
		{
			Title.Text = title;
		}
		if (icon != GUI3DSkinType.None && Icon != null)
		{
			Icon.RefreshMaterial(icon);
		}
		isShowing = true;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Reports the result to CloseEvent and disables the popup.
	/// </summary>
	public void Hide(GUI3DPopupManager.PopupResult result)
	{
		if (CloseEvent != null)
		{
			CloseEvent(result);
		}
		isShowing = false;
		gameObject.SetActive(false);
	}
}
