using UnityEngine;

/// <summary>
/// In Awake the object stays active only when Enable matches whether the screen is square; with
/// Enable false, a 1024x1024 screen hides it.
/// </summary>
public class DisableOnSquareAspectRatio : MonoBehaviour 
{
	public bool Enable = false;
	
	void Awake () 
	{
		if(Screen.width == Screen.height)
		{
			if(Enable)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			if(Enable)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
			}
		}
	}
}
