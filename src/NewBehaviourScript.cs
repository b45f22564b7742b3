/*
 * Polls the Space and A keys each frame but does nothing with them.
 */
using UnityEngine;
using System.Xml.Serialization;

public class NewBehaviourScript : MonoBehaviour 
{

	void Start () 
	{
	}
	
	void OnGUI()
	{
	}

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Space))
		{
		}
		if(Input.GetKeyDown(KeyCode.A))
		{
		}


	}
}
