/*
 * Points its GUI3DButton at the GoSelectItem transition. On release while enabled, it copies Type,
 * Tag and itemType into SelectItem's static fields.
 */
using UnityEngine;

public class SelectItemButton : MonoBehaviour 
{
	public string			Type;
	public string			Tag;

	public SelectType		itemType;
	GUI3DButton button;
	
	void Awake()
	{
		button = GetComponent<GUI3DButton>();
		// Without a GUI3DButton on the same object, nothing is wired.
		if (button)
		{
			button.ExcuteTransition = "GoSelectItem";
			button.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(OnRelease);
		}
	}
	
	void OnRelease(GUI3DOnReleaseEvent evt)
	{
		if (enabled)
		{
			SelectItem.Type		= Type;
			SelectItem.Tag		= Tag;
			SelectItem.itemType = itemType;
		}
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
