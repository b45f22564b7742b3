/*
 * Scales a particle system's start speed and size by its panel's x scale once the panel's
 * transition ends. The panel is the parent when tagged "GUI3DPanel", otherwise the grandparent.
 */
using UnityEngine;

public class StarParticlesScaler : MonoBehaviour {

	public float StartSpeed = 500;
	public float StartSize = 75;

	private ParticleSystem ps;
	private GUI3DTransition transition;
	private Transform parent;

	private void OnEnable()
	{
		if (ps == null)
		{
			ps = GetComponent<ParticleSystem>();
		}

		parent = transform.parent;
		if(parent.tag!= "GUI3DPanel") parent = parent.parent;
		
		if (transition == null)
		{
			transition = parent.GetComponent<GUI3DTransition>();
		}

		if (transition != null)
		{
			transition.TransitionEndEvent += OnEndTransition;
		}
	}
	
	private void OnDisable()
	{
		if (transition != null)
		{
			transition.TransitionEndEvent -= OnEndTransition;
		}
	}

	private void OnEndTransition(GUI3DOnTransitionEndEvent evt)
	{
		// Unsubscribes at once, so the scaling happens once per enable.
		transition.TransitionEndEvent -= OnEndTransition;

		if (ps != null && parent != null)
		{
			// With the defaults, a panel x scale of 0.5 gives start speed 250 and size 37.5.
			ps.startSpeed = StartSpeed * parent.localScale.x;
			ps.startSize = StartSize * parent.localScale.x;
		}
	}
}
