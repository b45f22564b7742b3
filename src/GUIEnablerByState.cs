/*
 * Activates this named GUI3D object when the transition manager enters one of EnabledStates, and
 * deactivates it otherwise. It plays intro transitions on show and waits for outro transitions to
 * end before deactivating. With ShowOnPopup, it stays shown over most popups, hides over
 * "Processing" and "Connecting", and is re-evaluated when a popup closes. isActive holds the
 * intended visibility, transitioning pauses the periodic Update check while outros run, and
 * transitionsCount counts the outros still pending.
 */
using UnityEngine;

public class GUIEnablerByState : MonoBehaviour, IGUI3DInit 
{
	public string[] EnabledStates;
	public bool ShowOnPopup = false;

	private GUI3DTransitionManager manager;
	private bool isActive;
	private GUI3DTransition[] transitions;
	private int transitionsCount = 0;
	private bool transitioning = false;

	public GUIEnablerByState()
	{
	}

	public void GUI3DInit()
	{
		if(ShowOnPopup)
		{
			GUI3DPopupManager.Instance.OnShowPopup += OnShowPopup;
		}

		manager = MonoBehaviorSingleton<GUI3DManager>.Instance.GetComponent<GUI3DTransitionManager>();
		manager.OnChangeState += OnChangeState;
		manager.OnStartTransition += OnStartTransition;
        
		// The true argument includes inactive children, since the object may be hidden when this
		// runs.
		transitions = GetComponentsInChildren<GUI3DTransition>(true);
		if(manager != null)
		{
			// Applies the state that is already current at init.
			OnChangeState(manager.ActiveGUI);
		}
	}

	public void GUI3DDestroy()
	{
		if(ShowOnPopup && GUI3DPopupManager.Instance != null)
		{
			GUI3DPopupManager.Instance.OnShowPopup -= OnShowPopup;
		}
		if(manager != null)
		{
			manager.OnChangeState -= OnChangeState;
			manager.OnStartTransition -= OnStartTransition;
		}
	}

	private void OnChangeState(string state)
	{
		// This handler only shows the object; hiding on leaving a state happens in
		// OnStartTransition.
		foreach(string s in EnabledStates)
		{
			if(s == state)
			{
				Show();
				break;
			}
		}
	}

	private void Show()
	{
		if(!isActive)
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.Activate(name);
			if(transitions != null)
			{
				if(MonoBehaviorSingleton<GUI3DManager>.Instance.IsActive(name))
				{
					// Detaches end handlers left over from an unfinished hide. Otherwise a late
					// outro end would deactivate the object right after it was shown again.
					foreach(GUI3DTransition trans in transitions)
					{
						if(trans.Enabled && trans.ExecOutro)
						{
							trans.TransitionEndEvent -= OnTransitionEnd;
						}
					}
					foreach(GUI3DTransition trans in transitions)
					{
						if(trans.Enabled && trans.ExecOutro)
						{
							trans.StartIntroTransition();
						}
					}
				}
			}

			isActive = true;
			transitioning = false;
		}
	}

	private void Hide()
	{
		if(isActive)
		{
			if(transitions != null)
			{
				transitioning = true;
				transitionsCount = 0;
				// Handlers are attached and counted in a first pass, and outros are started in a
				// second. This way transitionsCount already holds the full count whenever an end
				// event arrives.
				foreach(GUI3DTransition trans in transitions)
				{
					if(trans.Enabled && trans.ExecOutro)
					{
						transitionsCount++;
						trans.TransitionEndEvent += OnTransitionEnd;
					}
				}
				foreach(GUI3DTransition trans in transitions)
				{
					if(trans.Enabled && trans.ExecOutro)
					{
                        trans.StartOutroTransition();
					}
				}
				// When no transition is eligible there is nothing to wait for, so the object is
				// deactivated at once.
				if(transitionsCount == 0)
				{
					MonoBehaviorSingleton<GUI3DManager>.Instance.Deactivate(name);
					transitioning = false;
				}
			}
			else
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.Deactivate(name);
				transitioning = false;
			}
		}
		isActive = false;
	}

	private void OnShowPopup()
	{
        if (GUI3DPopupManager.Instance.CurrentPopupName() != "Processing" && GUI3DPopupManager.Instance.CurrentPopupName() != "Connecting")
        {
            Show();
        }
		else
        {
            Hide();
        }
        // A close callback is registered on every popup show.
        GUI3DPopupManager.Instance.AddClosePopUpCallback(OnClosePopup);
	}

	private void OnClosePopup(GUI3DPopupManager.PopupResult result)
	{
		// While more popups are queued, the current visibility is kept until the last one closes.
		if(ShowOnPopup && GUI3DPopupManager.Instance.HasQueuedPopUps())
		{
			return;
		}
		foreach(string s in EnabledStates)
		{
			if(s == MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState)
			{
				Show();
				return;
			}
		}
		Hide();
	}

	private void OnStartTransition(string state)
	{
		// While a popup other than "Processing" is up, any state transition hides the object and
		// the state list is not consulted.
		if (ShowOnPopup && GUI3DPopupManager.Instance.CurrentPopup != null
                        && GUI3DPopupManager.Instance.CurrentPopupName() != "Processing")
		{
			if(isActive)
			{
                Hide();
			}
			return;
		}
		foreach(string s in EnabledStates)
		{
			if(s == state)
			{
				return;
			}
		}
        if (isActive)
		{
			Hide();
		}
	}

	private void OnTransitionEnd(GUI3DOnTransitionEndEvent evt)
	{
		if (evt.Target != null)
		{
			((GUI3DTransition)evt.Target).TransitionEndEvent -= OnTransitionEnd;
		}
		transitionsCount--;
		// Deactivation happens when the last counted outro ends.
		if (transitionsCount <= 0)
		{
			transitioning = false;
			MonoBehaviorSingleton<GUI3DManager>.Instance.Deactivate(name);
		}
	}

	// Makes sure that the objects are in the correct state
	private void Update()
	{
		// Runs every 30th frame, for example frames 30, 60 and 90, and is skipped while outros are
		// pending.
		if (!transitioning && Time.frameCount % 30 == 0)
		{
			if (!isActive)
			{
				if (!ShowOnPopup ||
					GUI3DPopupManager.Instance.CurrentPopup == null)
				{
					foreach (string s in EnabledStates)
					{
						if (s == MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState)
						{
							Show();
							return;
						}
					}
				}
			}
			else
			{

                // An active object over a non-"Processing" popup is left as it is.
                if (ShowOnPopup &&
                    GUI3DPopupManager.Instance.CurrentPopup != null &&
                    GUI3DPopupManager.Instance.CurrentPopupName() != "Processing")
                {
                    return;
                }

                if (!ShowOnPopup || GUI3DPopupManager.Instance.CurrentPopup == null)
				{
					foreach (string s in EnabledStates)
					{
						if (s == MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState)
						{
							return;
						}
					}
				}
				Hide();
			}
		}
	}
}
