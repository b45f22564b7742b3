using UnityEngine;

/// <summary>
/// The player's head shown on the HUD. It is built by CharBuilder in headContainer (in this
/// object when there is none) and rebuilt when the accessories change; its Animator plays the
/// head's faces.
/// </summary>
public class AvatarHeadGUI : MonoBehaviorSingletonGUI3D<AvatarHeadGUI>
{
	public Transform headContainer;

	private AvatarHead head;

	public void Start()
	{
		if (head == null && MonoBehaviorSingleton<CharBuilder>.IsAvailable())
		{
			Rebuild();
		}
	}

	public void Rebuild()
	{
		if (head != null)
		{
			Object.Destroy(head.gameObject);
		}
		head = MonoBehaviorSingleton<CharBuilder>.Instance.BuildPlayerHead(base.transform, headContainer, true, true);
	}

	public Animator GetHeadAnimator()
	{
		if (head == null)
		{
			return null;
		}
		return head.GetComponent<Animator>();
	}
}
