/*
 * Waits flashingDelay seconds after Start, then makes the inherited HighlightableObject flash
 * between the two colours at flashingFrequency.
 */
using UnityEngine;
using System.Collections;

public class FlashingController : HighlightingController 
{
	public Color flashingStartColor = Color.blue;
	public Color flashingEndColor = Color.cyan;

	public float flashingDelay = 2.5f;
	public float flashingFrequency = 2f;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(DelayFlashing());
	}

	protected IEnumerator DelayFlashing()
	{
		yield return new WaitForSeconds(flashingDelay);

		// ho exists by now because the base Awake adds it before Start runs.
		ho.FlashingOn(flashingStartColor, flashingEndColor, flashingFrequency);
	}
}
