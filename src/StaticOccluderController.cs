/*
 * Adds a HighlightableObject on Awake and turns it into an occluder at once.
 */
using UnityEngine;

public class StaticOccluderController : MonoBehaviour 
{
	void Awake()
	{
		HighlightableObject ho = gameObject.AddComponent<HighlightableObject>();
		ho.OccluderOn();
	}
}
