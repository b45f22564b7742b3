/*
 * Pulses the x scale between its starting value and its negative, about once per second.
 */
using UnityEngine;

public class ProcessingIcon : MonoBehaviour 
{
    private float scaleX = 1f;

    void Start()
    {
        scaleX = transform.localScale.x;
    }

	void Update () 
	{
        Vector3 ls = transform.localScale;
        ls.x = scaleX * Mathf.Sin(Time.time * 6f);
        transform.localScale = ls;		
	}
}
