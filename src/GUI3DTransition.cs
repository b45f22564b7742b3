using UnityEngine;

/// <summary>
/// Intro/outro animation of an interface object. The intro runs from hidden to shown over IntroTime
/// seconds and the outro back over OutroTime seconds, on the interface clock (GUI3DManager.DeltaTime).
/// A start event fires when either begins and an end event when either finishes. Derived classes
/// draw the progress (SetProgress) or run their own motion (OnUpdate, then StopTransition).
/// </summary>
public class GUI3DTransition : MonoBehaviour
{
	/// <summary>
	/// START is the state of an intro that was just started; Intro (also read as IntroTransition)
	/// while it runs, Show when it has ended, Outro while hiding and Hide when hidden. The Collapse
	/// and Expand states belong to menu slides.
	/// </summary>
	public enum States
	{
		START,
		Hide,
		Intro,
		IntroTransition = Intro,
		Show,
		Outro,
		Collapsed,
		Collapsing,
		Expanded,
		Expanding
	}

	public delegate void OnTransitionStartEvent(GUI3DOnTransitionStartEvent evt);
	public delegate void OnTransitionEndEvent(GUI3DOnTransitionEndEvent evt);

	public event OnTransitionStartEvent TransitionStartEvent;
	public event OnTransitionEndEvent TransitionEndEvent;

	public float IntroTime = 0.3f;
	public float OutroTime = 0.3f;

	private bool enabledTransition = true;
	private bool execOutro = true;
	private bool startOnEnable = true;
	private float timerToEnd;
	private States currentState = States.Hide;
	private GUI3DPanel ownPanel;
	private bool running;
	private float progress;
	private float showTimer;
	private bool outroAfterIntro;

	/// <summary>
	/// A disabled transition is left alone by the screens that run it and does not start on enable.
	/// </summary>
	public bool Enabled
	{
		get { return enabledTransition; }
		set { enabledTransition = value; }
	}

	/// <summary>
	/// Whether hiding the screen runs this outro.
	/// </summary>
	public bool ExecOutro
	{
		get { return execOutro; }
		set { execOutro = value; }
	}

	/// <summary>
	/// Whether the intro starts from the beginning each time the object is enabled.
	/// </summary>
	public bool StartOnEnable
	{
		get { return startOnEnable; }
		set { startOnEnable = value; }
	}

	/// <summary>
	/// Seconds the object stays shown after the intro before the outro starts by itself; 0 keeps it.
	/// </summary>
	public float TimerToEnd
	{
		get { return timerToEnd; }
		set { timerToEnd = value; }
	}

	public States CurrentState
	{
		get { return currentState; }
		set { currentState = value; }
	}

	/// <summary>
	/// The panel this object lies in (on it or on a parent), or null.
	/// </summary>
	public GUI3DPanel panel
	{
		get { return ownPanel; }
	}

	protected float deltaTime
	{
		get
		{
			if (MonoBehaviorSingleton<GUI3DManager>.IsAvailable())
			{
				return MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
			}
			return Time.deltaTime;
		}
	}

	/// <summary>
	/// Progress of the animation, 0 hidden to 1 shown.
	/// </summary>
	protected float Progress
	{
		get { return progress; }
	}

	/// <summary>
	/// Whether OnUpdate is called every frame.
	/// </summary>
	protected bool Running
	{
		get { return running; }
		set { running = value; }
	}

	protected virtual void Awake()
	{
		Transform t = transform;
		while (t != null && ownPanel == null)
		{
			ownPanel = t.GetComponent<GUI3DPanel>();
			t = t.parent;
		}
	}

	protected virtual void OnEnable()
	{
		if (enabledTransition && startOnEnable)
		{
			StartIntroTransition(true);
		}
	}

	protected virtual void OnDisable()
	{
		// An outro cut short by disabling still ends, so whoever waits for it is not left waiting.
		if (currentState == States.Outro)
		{
			progress = 0f;
			running = false;
			currentState = States.Hide;
			FireEnd();
		}
	}

	private void Update()
	{
		if (running)
		{
			OnUpdate();
		}
	}

	/// <summary>
	/// Hides at once: state Hide, progress 0, nothing running.
	/// </summary>
	public void Reset()
	{
		running = false;
		outroAfterIntro = false;
		progress = 0f;
		showTimer = 0f;
		currentState = States.Hide;
		OnResetTransition();
		SetProgress(0f);
	}

	public void StartIntroTransition()
	{
		StartIntroTransition(false);
	}

	/// <summary>
	/// Starts the intro; with reset it starts over from hidden, otherwise a running intro goes on
	/// and a shown object only reports its end again.
	/// </summary>
	public void StartIntroTransition(bool reset)
	{
		if (reset)
		{
			Reset();
		}
		else if (currentState == States.START || currentState == States.Intro)
		{
			return;
		}
		else if (currentState == States.Show)
		{
			FireEnd();
			return;
		}
		showTimer = 0f;
		currentState = States.START;
		running = true;
		OnStartTransition();
		FireStart();
	}

	public void StartOutroTransition()
	{
		outroAfterIntro = false;
		if (currentState == States.Outro)
		{
			return;
		}
		if (currentState == States.Hide)
		{
			FireEnd();
			return;
		}
		currentState = States.Outro;
		running = true;
		FireStart();
	}

	/// <summary>
	/// Plays the whole transition: the intro, TimerToEnd seconds shown, then the outro.
	/// </summary>
	public void StartTransition()
	{
		StartIntroTransition(true);
		outroAfterIntro = true;
	}

	/// <summary>
	/// Stops where it is and reports the end.
	/// </summary>
	public void StopTransition()
	{
		running = false;
		outroAfterIntro = false;
		OnStopTransition();
		FireEnd();
	}

	protected virtual void OnResetTransition()
	{
	}

	protected virtual void OnStartTransition()
	{
	}

	protected virtual void OnStopTransition()
	{
	}

	/// <summary>
	/// Runs every frame while the transition runs: moves the progress and ends intro and outro.
	/// </summary>
	protected virtual void OnUpdate()
	{
		float dt = deltaTime;
		if (currentState == States.START)
		{
			currentState = States.Intro;
		}
		if (currentState == States.Intro)
		{
			progress = IntroTime > 0f ? progress + dt / IntroTime : 1f;
			if (progress >= 1f)
			{
				progress = 1f;
				SetProgress(1f);
				currentState = States.Show;
				showTimer = 0f;
				FireEnd();
				return;
			}
			SetProgress(progress);
		}
		else if (currentState == States.Outro)
		{
			progress = OutroTime > 0f ? progress - dt / OutroTime : 0f;
			if (progress <= 0f)
			{
				progress = 0f;
				SetProgress(0f);
				currentState = States.Hide;
				running = false;
				FireEnd();
				return;
			}
			SetProgress(progress);
		}
		else if (currentState == States.Show)
		{
			if (timerToEnd > 0f || outroAfterIntro)
			{
				showTimer += dt;
				if (showTimer >= timerToEnd)
				{
					StartOutroTransition();
				}
			}
			else
			{
				running = false;
			}
		}
	}

	/// <summary>
	/// Draws the object at a progress from 0 (hidden) to 1 (shown).
	/// </summary>
	protected virtual void SetProgress(float t)
	{
	}

	private void FireStart()
	{
		if (TransitionStartEvent != null)
		{
			GUI3DOnTransitionStartEvent evt = new GUI3DOnTransitionStartEvent();
			evt.Target = this;
			TransitionStartEvent(evt);
		}
	}

	private void FireEnd()
	{
		if (TransitionEndEvent != null)
		{
			GUI3DOnTransitionEndEvent evt = new GUI3DOnTransitionEndEvent();
			evt.Target = this;
			TransitionEndEvent(evt);
		}
	}
}
