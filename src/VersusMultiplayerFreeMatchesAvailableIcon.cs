/*
 * Keeps its frame hidden. OnEnable hides it, and when gui3d is unassigned or showing, Update hides
 * it again every frame.
 */
using UnityEngine;


public class VersusMultiplayerFreeMatchesAvailableIcon : MonoBehaviour
{
	public GUI3DFrame frame;
	public GUI3DText counter;
	public GUI3D gui3d = null;
	public GUI3DObject gemIcon;
	
	bool showing = false;
	
	public void OnEnable()
	{
		frame.SetVisible(false);
		if(!this.gui3d|| this.gui3d.IsShowing)
		{	
			showing = true;
			UpdateIcon();
		}
		else {
			showing = false;
		}
	}
	
	void UpdateIcon()
	{
		frame.SetVisible(false);
	}
	
	public void Update()
	{
		if(showing)
			UpdateIcon();
	}
}
