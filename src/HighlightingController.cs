/*
 * Base for the highlighting controllers. Awake adds a HighlightableObject. Update maps Tab and Q
 * to constant-highlight toggles and Z to turning highlighting off, then calls AfterUpdate for
 * subclasses.
 */
using UnityEngine;

public class HighlightingController : MonoBehaviour {

	protected HighlightableObject ho;

	void Awake()
	{
		ho = gameObject.AddComponent<HighlightableObject>();
	}

	// Update is called once per frame
	void Update () 
	{
		// Tab and Q exclude each other within a frame, while Z is checked separately.
		if (Input.GetKeyDown(KeyCode.Tab))
			ho.ConstantSwitch();
		else
		if (Input.GetKeyDown(KeyCode.Q))
			ho.ConstantSwitchImmediate();

		if (Input.GetKeyDown(KeyCode.Z))
			ho.Off();

		AfterUpdate();
	}

	protected virtual void AfterUpdate()
	{
	}

}
