/*
 * Sets the attached GUI3DText to show 0 when the object awakes.
 */
using UnityEngine;

public class StartingDistanceText : MonoBehaviour
{
	private GUI3DText text;

	private void Awake()
	{
		text = GetComponent<GUI3DText>();
		text.Text = "0";
	}

	private void Update()
	{
	}
}
