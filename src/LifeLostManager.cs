/*
 * Shows a row of life icons over their backgrounds and, after a panel transition finishes, plays
 * the outro of one icon so a life change is seen. Reset and OnEnable read current and maximum
 * lives from the avatar's inventory, set icon visibility and center the container, and OnEnable
 * also subscribes to the panel's transition end. OnTransitionEnd unsubscribes, clears shown and
 * starts a WaitTime countdown. Update runs that countdown only while the panel is in Show state,
 * then calls UpdateLives once. Initialize must run before Reset, since Reset reads playerInventory
 * without a null check.
 */
using UnityEngine;

public class LifeLostManager : MonoBehaviorSingletonGUI3D<LifeLostManager>
{
	public GameObject Container;

	public GUI3DObject[] Lives;
	public GUI3DObject[] LivesBG;
	public float WaitTime = 1f;

	private int lastLives;
	private GUI3DTransition transition;
	private Vector3 containerPos;
	private int maxLives;
	private float timer;
	private bool shown;
	private PlayerAvatar player;
	private AvatarInventory playerInventory;

	protected override void Initialize()
	{
		player = CharHelper.GetAvatar();
		playerInventory = player.inventory;
	}

	public void Reset()
	{
		if (transition == null)
		{
			transition = GetComponent<GUI3DTransition>();
		}

		if (Container != null)
		{
			containerPos = Container.transform.localPosition;
		}

		lastLives = playerInventory.GetLives();
		LocateContainer(lastLives, playerInventory.GetMaxLives());
	}
	
	public void OnEnable()
	{
		if (transition == null)
		{
			transition = GetComponent<GUI3DTransition>();
		}

		transition.TransitionEndEvent += OnTransitionEnd;
		shown = true;

		// Skipped while no inventory has been found; the icons then keep whatever visibility they
		// had.
		if (playerInventory)
		{
			LocateContainer(playerInventory.GetLives(), playerInventory.GetMaxLives());
			
			for (int i = 0; i < Lives.Length; i++)
			{
				GUI3DObject GL = Lives[i];
				// LivesBG is read with the same index, so it needs at least as many entries as
				// Lives.
				GUI3DObject GLBG = LivesBG[i];
				
				if (i < playerInventory.GetLives())
				{
					GL.SetVisible(true);
				}
				else
				{
					GL.SetVisible(false);
				}

				if (i < playerInventory.GetMaxLives())
				{
					GLBG.SetVisible(true);
				}
				else
				{
					GLBG.SetVisible(false);
				}
			}
		}
	}

	private void OnDisable()
	{
		if (transition == null)
		{
			transition = GetComponent<GUI3DTransition>();
		}

		transition.TransitionEndEvent -= OnTransitionEnd;
	}

	public void Update()
	{
		if (!player) return;
		
		// shown is cleared only by OnTransitionEnd, so the countdown runs once per completed
		// transition and pauses in any state but Show.
		if (!shown && transition != null && transition.CurrentState == GUI3DTransition.States.Show)
		{
			timer -= MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
			if (timer <= 0)
			{
				shown = true;
				if (player.avatarStateMachine.GetCurrentState() == ActionCode.RESPAWNING)
				{
					// While respawning, the count is raised by one before the icon is picked: with
					// 2 lives reported, UpdateLives(3) fades Lives[2].
					UpdateLives(playerInventory.GetLives() + 1);
				}
				else
				{
					UpdateLives(playerInventory.GetLives());
				}
			}
		}
	}

	private void UpdateLives(int lives)
	{
		// Only counts from 1 to Lives.Length - 1 fade an icon; any other count just updates
		// lastLives.
		if (lives > 0 && lives < Lives.Length)
		{
			GUI3DTransition TR = Lives[lives - 1].GetComponent<GUI3DTransition>();
			TR.StartOutroTransition();
		}

		lastLives = lives;
	}

	private void LocateContainer(int lives, int maxLives)
	{
		Vector3 maxPos = Vector3.zero;
		Vector3 minPos = Vector3.zero;

		for (int i = 0; i < Lives.Length; i++)
		{
			GUI3DObject GL = Lives[i];
			// Icons are measured up to index max(lives, maxLives).
			if (i < lives + 1 || i < maxLives + 1)
			{
				// A zero x in maxPos or minPos is treated as not yet set.
				if (maxPos.x == 0 || GL.transform.localPosition.x >= maxPos.x)
				{
					maxPos = GL.transform.localPosition;
				}

				if (minPos.x == 0 || GL.transform.localPosition.x <= minPos.x)
				{
					minPos = GL.transform.localPosition;
				}
			}
		}
		
		// Centers the measured icons: icons at x = 50, 150, 250 span 200, so the container moves
		// to x = -100, keeping the y and z stored by Reset (zero if Reset has not run).
		containerPos.x = -(maxPos.x - minPos.x) / 2;
		Container.transform.localPosition = containerPos;
	}

	private void OnTransitionEnd(GUI3DOnTransitionEndEvent evt)
	{
		// Unsubscribing here means only the first transition end after OnEnable starts the
		// countdown.
		transition.TransitionEndEvent -= OnTransitionEnd;
		shown = false;
		timer = WaitTime;
	}
}
