using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the interface from state to state. A state is the name of a screen (a GUI3D known to the
/// GUI3DManager; states without a screen, like Start or NoHud, show nothing). A transition is found
/// by the current state and its own name: it plays the outros of the current screen's transitions,
/// deactivates that screen when they end, activates the target screen and then sets CurrentState.
/// Transitions entered normally push the state left onto a call stack, restore transitions (Back)
/// return to the state on top of it, and load-scene transitions load another scene through Loader.
/// </summary>
public class GUI3DTransitionManager : MonoBehaviour
{
	public delegate void OnTransitionExecEnd(bool res);

	/// <summary>
	/// State the scene starts in (its screen is activated on Start).
	/// </summary>
	public string StartState = "Start";

	/// <summary>
	/// Called with the new state once a transition has ended.
	/// </summary>
	public event Action<string> OnChangeState;

	/// <summary>
	/// Called with the target state when a transition starts.
	/// </summary>
	public event Action<string> OnStartTransition;

	private enum Kind
	{
		Normal,
		Restore,
		LoadScene
	}

	private class Transition
	{
		public string From;
		public string To;
		public string Name;
		public Kind Type;
		public bool WaitOutro;
		public bool WaitIntro;
		public bool PushCallStack;
		public bool ClearCallStack;
		public string Scene;
	}

	private class Request
	{
		public string Name;
		public OnTransitionExecEnd Callback;
	}

	private class PendingHide
	{
		public string Gui;
		public List<GUI3DTransition> Transitions;
	}

	private enum Phase
	{
		Idle,
		WaitOutro,
		WaitIntro
	}

	private readonly List<Transition> transitions = new List<Transition>();
	private readonly List<string> callStack = new List<string>();
	private readonly Queue<Request> queue = new Queue<Request>();
	private readonly List<PendingHide> pendingHides = new List<PendingHide>();
	private bool started;
	private string currentState;
	private string activeGUI;
	private Phase phase = Phase.Idle;
	private Transition executing;
	private string target;
	private OnTransitionExecEnd executingCallback;
	private List<GUI3DTransition> waitFor = new List<GUI3DTransition>();

	public string CurrentState
	{
		get { return started ? currentState : StartState; }
	}

	/// <summary>
	/// The screen last activated by a transition.
	/// </summary>
	public string ActiveGUI
	{
		get { return started ? activeGUI : StartState; }
	}

	public bool ExecutingTransition
	{
		get { return executing != null; }
	}

	private void Start()
	{
		EnsureStarted();
	}

	/// <summary>
	/// Enters StartState (on Start, or on the first transition asked for before it).
	/// </summary>
	private void EnsureStarted()
	{
		if (!started)
		{
			started = true;
			foreach (GUI3DTransitionList list in GetComponents<GUI3DTransitionList>())
			{
				list.LoadList(this);
			}
			currentState = StartState;
			activeGUI = StartState;
			ShowGUI(StartState);
			if (OnChangeState != null)
			{
				OnChangeState(currentState);
			}
		}
	}

	private void Update()
	{
		// The target is shown first, so that a screen whose outro ends now is no longer the active one.
		if (phase == Phase.WaitOutro && !AnyIn(waitFor, GUI3DTransition.States.Outro))
		{
			ShowTarget();
		}
		else if (phase == Phase.WaitIntro && !AnyIn(waitFor, GUI3DTransition.States.START) && !AnyIn(waitFor, GUI3DTransition.States.Intro))
		{
			Finish();
		}
		for (int i = pendingHides.Count - 1; i >= 0; i--)
		{
			if (!AnyIn(pendingHides[i].Transitions, GUI3DTransition.States.Outro))
			{
				PendingHide hide = pendingHides[i];
				pendingHides.RemoveAt(i);
				if (hide.Gui != activeGUI)
				{
					HideGUI(hide.Gui);
				}
			}
		}
	}

	// ---- building the graph ----

	/// <summary>
	/// A transition from one state to another. waitOutro: the target appears only once the outro
	/// of the state left has ended; waitIntro: the transition ends only once the target's intro has
	/// ended; pushCallStack: the state left can be returned to with a restore transition.
	/// </summary>
	public void AddTransition(string from, string to, string name, bool waitOutro = false, bool waitIntro = false, bool pushCallStack = true)
	{
		Add(from, to, name, Kind.Normal, waitOutro, waitIntro, pushCallStack, false, null);
	}

	/// <summary>
	/// A transition that forgets the call stack: nothing entered before it can be restored.
	/// </summary>
	public void AddTransitionClearCallStack(string from, string to, string name)
	{
		Add(from, to, name, Kind.Normal, false, false, false, true, null);
	}

	/// <summary>
	/// A transition that hides the current screen completely before the target appears, and keeps
	/// it on the call stack.
	/// </summary>
	public void AddHideCurrent(string from, string to, string name)
	{
		Add(from, to, name, Kind.Normal, true, false, true, false, null);
	}

	/// <summary>
	/// A transition back to the state on top of the call stack.
	/// </summary>
	public void AddRestoreTransition(string from, string name, bool waitOutro = false, bool waitIntro = false)
	{
		Add(from, null, name, Kind.Restore, waitOutro, waitIntro, false, false, null);
	}

	/// <summary>
	/// A transition that loads another scene (through Loader) once the outro of the state left has
	/// ended, when waitOutro. The flags after the scene name are those of AddTransition.
	/// </summary>
	public void AddLoadSceneTransition(string from, string name, bool waitOutro, string scene, bool waitIntro = false, bool pushCallStack = true, bool clearCallStack = false)
	{
		Add(from, scene, name, Kind.LoadScene, waitOutro, waitIntro, pushCallStack, clearCallStack, scene);
	}

	private void Add(string from, string to, string name, Kind type, bool waitOutro, bool waitIntro, bool pushCallStack, bool clearCallStack, string scene)
	{
		// A later entry for the same state and name replaces the earlier one.
		transitions.RemoveAll(t => t.From == from && t.Name == name);
		Transition tr = new Transition();
		tr.From = from;
		tr.To = to;
		tr.Name = name;
		tr.Type = type;
		tr.WaitOutro = waitOutro;
		tr.WaitIntro = waitIntro;
		tr.PushCallStack = pushCallStack;
		tr.ClearCallStack = clearCallStack;
		tr.Scene = scene;
		transitions.Add(tr);
	}

	public void ClearCallStack()
	{
		callStack.Clear();
	}

	// ---- running ----

	public void ExecuteTransition(string name)
	{
		ExecuteTransition(name, null, false);
	}

	public void ExecuteTransition(string name, bool enqueue)
	{
		ExecuteTransition(name, null, enqueue);
	}

	/// <summary>
	/// Runs the transition called name from the current state; the callback gets true once it has
	/// ended, false when there is no such transition. While another transition runs the request is
	/// dropped (callback false) unless enqueue, which runs it after the ones before it; a request
	/// made while the target shown plays its intros (its own Start) waits for them too.
	/// </summary>
	public void ExecuteTransition(string name, OnTransitionExecEnd callback, bool enqueue)
	{
		EnsureStarted();
		if (executing != null)
		{
			if (enqueue || phase == Phase.WaitIntro)
			{
				Request r = new Request();
				r.Name = name;
				r.Callback = callback;
				queue.Enqueue(r);
			}
			else
			{
				Debug.Log("GUI3DTransitionManager: " + name + " ignored, " + executing.Name + " is running");
				if (callback != null)
				{
					callback(false);
				}
			}
			return;
		}
		Begin(name, callback);
	}

	private void Begin(string name, OnTransitionExecEnd callback)
	{
		Transition tr = Find(currentState, name);
		string to = null;
		if (tr != null)
		{
			to = tr.Type == Kind.Restore ? (callStack.Count > 0 ? callStack[callStack.Count - 1] : null) : tr.To;
		}
		if (tr == null || to == null)
		{
			Debug.Log("GUI3DTransitionManager: no transition " + name + " from " + currentState);
			if (callback != null)
			{
				callback(false);
			}
			RunQueued();
			return;
		}

		executing = tr;
		target = to;
		executingCallback = callback;
		if (OnStartTransition != null)
		{
			OnStartTransition(target);
		}

		// The screen left plays its outros; it is deactivated when they have ended.
		List<GUI3DTransition> outros = new List<GUI3DTransition>();
		GUI3D from = GetGUI(activeGUI);
		if (from != null && activeGUI != target)
		{
			foreach (GUI3DTransition t in from.GetComponentsInChildren<GUI3DTransition>())
			{
				if (t.Enabled && t.ExecOutro)
				{
					t.StartOutroTransition();
					if (t.CurrentState == GUI3DTransition.States.Outro)
					{
						outros.Add(t);
					}
				}
			}
			if (outros.Count > 0)
			{
				PendingHide hide = new PendingHide();
				hide.Gui = activeGUI;
				hide.Transitions = outros;
				pendingHides.Add(hide);
			}
			else
			{
				HideGUI(activeGUI);
			}
		}

		if (tr.WaitOutro && outros.Count > 0)
		{
			waitFor = outros;
			phase = Phase.WaitOutro;
		}
		else
		{
			ShowTarget();
		}
	}

	private void ShowTarget()
	{
		Transition tr = executing;
		if (tr.Type == Kind.Restore)
		{
			callStack.RemoveAt(callStack.Count - 1);
		}
		else if (tr.ClearCallStack)
		{
			callStack.Clear();
		}
		else if (tr.PushCallStack)
		{
			callStack.Add(currentState);
		}

		if (tr.Type == Kind.LoadScene)
		{
			phase = Phase.Idle;
			executing = null;
			OnTransitionExecEnd callback = executingCallback;
			executingCallback = null;
			queue.Clear();
			Loader.LoadLevel(tr.Scene);
			if (callback != null)
			{
				callback(true);
			}
			return;
		}

		pendingHides.RemoveAll(h => h.Gui == target);
		activeGUI = target;
		GUI3D gui = ShowGUI(target);
		waitFor = new List<GUI3DTransition>();
		if (tr.WaitIntro && gui != null)
		{
			foreach (GUI3DTransition t in gui.GetComponentsInChildren<GUI3DTransition>())
			{
				if (t.CurrentState == GUI3DTransition.States.START || t.CurrentState == GUI3DTransition.States.Intro)
				{
					waitFor.Add(t);
				}
			}
		}
		if (waitFor.Count > 0)
		{
			phase = Phase.WaitIntro;
		}
		else
		{
			Finish();
		}
	}

	private void Finish()
	{
		phase = Phase.Idle;
		executing = null;
		currentState = target;
		OnTransitionExecEnd callback = executingCallback;
		executingCallback = null;
		if (OnChangeState != null)
		{
			OnChangeState(currentState);
		}
		if (callback != null)
		{
			callback(true);
		}
		RunQueued();
	}

	private void RunQueued()
	{
		if (executing == null && queue.Count > 0)
		{
			Request r = queue.Dequeue();
			Begin(r.Name, r.Callback);
		}
	}

	private Transition Find(string from, string name)
	{
		foreach (Transition t in transitions)
		{
			if (t.From == from && t.Name == name)
			{
				return t;
			}
		}
		return null;
	}

	private static bool AnyIn(List<GUI3DTransition> list, GUI3DTransition.States state)
	{
		foreach (GUI3DTransition t in list)
		{
			if (t != null && t.CurrentState == state)
			{
				return true;
			}
		}
		return false;
	}

	private static GUI3D GetGUI(string name)
	{
		if (name == null || !MonoBehaviorSingleton<GUI3DManager>.IsAvailable())
		{
			return null;
		}
		return MonoBehaviorSingleton<GUI3DManager>.Instance.GetGUI(name);
	}

	private static GUI3D ShowGUI(string name)
	{
		GUI3D gui = GetGUI(name);
		if (gui != null)
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.Activate(name);
		}
		return gui;
	}

	private static void HideGUI(string name)
	{
		if (GetGUI(name) != null)
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.Deactivate(name);
		}
	}
}
