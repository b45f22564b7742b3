using UnityEngine;

/// <summary>
/// Debug hook: releasing G turns on the ragdoll and hurts a random limb.
/// </summary>
public class GoreTrigger : MonoBehaviour
{
	public AvatarRagdoll ragdoll;
	
	// Update is called once per frame
	public void Update ()
	{
		if (Input.GetKeyUp (KeyCode.G))
		{
			ragdoll.EnableRagdoll ();
			ragdoll.HurtRandomMember ();
		}
		
	}
}
