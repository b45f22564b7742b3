using UnityEngine;

/// <summary>
/// Shows the content of one of its tabs (the GUI3DTab children) at a time. On enable it opens the
/// tab named by GUI3DManager.SetActiveTabName when one was set, else the first tab if none is open.
/// </summary>
public class GUI3DTabControl : MonoBehaviour
{
	private GUI3DTab activeTab;

	public GUI3DTab ActiveTab
	{
		get { return activeTab; }
	}

	private void OnEnable()
	{
		GUI3DManager manager = MonoBehaviorSingleton<GUI3DManager>.Instance;
		if (manager != null && !string.IsNullOrEmpty(manager.SetActiveTabName))
		{
			SwitchToTab(manager.SetActiveTabName);
			manager.SetActiveTabName = null;
		}
		else if (activeTab == null)
		{
			GUI3DTab[] tabs = GetComponentsInChildren<GUI3DTab>(true);
			if (tabs.Length > 0)
			{
				SwitchToTab(tabs[0].name);
			}
		}
	}

	/// <summary>
	/// Opens the tab with that name; nothing changes when there is none.
	/// </summary>
	public void SwitchToTab(string tabName)
	{
		GUI3DTab[] tabs = GetComponentsInChildren<GUI3DTab>(true);
		GUI3DTab found = null;
		foreach (GUI3DTab tab in tabs)
		{
			if (tab.name == tabName)
			{
				found = tab;
			}
		}
		if (found == null)
		{
			return;
		}
		activeTab = found;
		foreach (GUI3DTab tab in tabs)
		{
			if (tab.Content != null)
			{
				tab.Content.SetActive(tab == found);
			}
		}
	}
}
