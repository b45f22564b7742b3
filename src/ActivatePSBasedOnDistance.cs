/*
 * Keeps a particle object off whenever this component is enabled and switches it on the first
 * frame the player is within maxDistance of this object. It then stays on until the next enable.
 */
using UnityEngine;

public class ActivatePSBasedOnDistance : MonoBehaviour
{
	public GameObject psGO;
	private Transform playerTransform;
	public float maxDistance = 50;
	private Transform transf;
	private bool psEnabled = true;

	// Use this for initialization
	void Start()
	{
		playerTransform = CharHelper.GetPlayerTransform();
		transf = transform;
	}

	void OnEnable()
	{
		psGO.SetActive(false);
		psEnabled = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		// The playerTransform check skips the distance test while no player transform was found.
		if (psEnabled == false && playerTransform && Vector3.Distance(playerTransform.position, transf.position) <= maxDistance)
		{
			psGO.SetActive(true);
			psEnabled = true;
		}
	}
}
