/*
 * Drives the player's head Animator from gameplay conditions each frame, and mirrors every change
 * onto a GUI copy of the head when one is present. Update reads the avatar's current action, the
 * reaper's proximity, air time and vehicle changes into flags. GetStateFromFlags ranks those flags
 * into one state, and SwitchState pushes the full parameter set to both animators when that state
 * changes. Inside the Normal and Terror states, UpdateRandom picks a new animation variant each
 * time a countdown runs out. A state must last more than two seconds before it can be replaced,
 * except on the first frame after enabling and when switching to Dead.
 */
using UnityEngine;

public class PlayerAvatarHeadAnimation : MonoBehaviour
{
	public const int NORMAL_ANIMATIONS = 5;
	public const int TERROR_ANIMATIONS = 3;
	public const float MIN_TIME_BETWEEN_ANIMATIONS = 2f;
	public const float MAX_TIME_BETWEEN_ANIMATIONS = 6f;
	public const float MIN_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE = 1f;
	public const float MAX_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE = 2f;
	/// <summary>
	/// A new state replaces the current one only after the current one has run longer than this,
	/// which stops the head flickering between states. Dead and the first state after enabling skip
	/// the wait.
	/// </summary>
	public const float MIN_STATE_TIME = 2f;
	/// <summary>
	/// Seconds in the air after which the avatar counts as terrified even with no reaper nearby.
	/// </summary>
	public const float TERROR_AIR_TIME = 2f;

	Animator headAnimator;
	PlayerAvatar player;
	/// <summary>
	/// Mirror of the head shown in the GUI. Update looks it up lazily because the GUI instance may
	/// not exist yet, and every write to it is skipped while it is missing or inactive.
	/// </summary>
	Animator guiHeadAnimator;
	
	bool terror;
	bool impact;
	bool dead;
	bool happy;
	int randomNormal;
	int randomTerror;

	State state;
	float stateTime;
	/// <summary>
	/// Countdown in seconds until UpdateRandom picks another variant. States with no variants set
	/// it to 9999, so it does not run out before the next forced pick.
	/// </summary>
	float nextAnimationUpdateTime;
	/// <summary>
	/// Whether the avatar had a vehicle last frame, so UpdateFlags can detect the frame a vehicle
	/// is gained or lost.
	/// </summary>
	bool hadVehicle;

	// X min y max are the values that will used as a range to normal random animations duration
	// {x ,y} X is min and Y is max 
	private float[][] normalAnimationDuration = new float[][] 
	{ 
		new float[] {MIN_TIME_BETWEEN_ANIMATIONS,MAX_TIME_BETWEEN_ANIMATIONS}, //Look left and right
		new float[] {MIN_TIME_BETWEEN_ANIMATIONS,MAX_TIME_BETWEEN_ANIMATIONS}, //Shiver
		new float[] {MIN_TIME_BETWEEN_ANIMATIONS,MAX_TIME_BETWEEN_ANIMATIONS}, //Look Down
		new float[] {MIN_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE,MAX_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE}, //Look Left
		new float[] {MIN_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE,MAX_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE} //Look Right
	};

	// X min y max are the values that will used as a range to terror random animations duration
	// {x ,y} X is min and Y is max 
	private float[][] terrorAnimationDuration = new float[][] 
	{ 
		new float[] {MIN_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE,MAX_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE},  //Terror Gag
		new float[] {MIN_TIME_BETWEEN_ANIMATIONS,MAX_TIME_BETWEEN_ANIMATIONS}, //Terror Spit	
		new float[] {MIN_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE,MAX_TIME_BETWEEN_ANIMATIONS_LOOK_SIDE}  //Terror Cringe
	};

	enum State
	{
		None,
		Normal,
		Happy,
		Terror,
		Impact,
		Dead
	}

	public void Awake()
	{
		headAnimator = GetComponent<Animator>();
	}

	public void Start()
	{
		player = CharHelper.GetAvatar();
	}
	
	public void OnEnable()
	{
		// Resetting to None lets the first Update after enabling switch straight to the computed
		// state without waiting out MIN_STATE_TIME.
		state = State.None;
	}

	public void Update()
	{
		if (PauseManager.Pause) //Don't update if game is paused
		{
			return;
		}

		if (!player) 
		{
			return;
		}
		// Retried every frame until the GUI head exists, then kept.
		if (guiHeadAnimator == null && AvatarHeadGUI.Instance != null)
		{
			guiHeadAnimator = AvatarHeadGUI.Instance.GetHeadAnimator();
		}
		if (!player.Alive || !headAnimator.gameObject.activeInHierarchy)
		{
			return;
		}

		// Time spent in the current state; SwitchState sets it back to zero.
		stateTime += Time.deltaTime;

		UpdateFlags();
		State newState = GetStateFromFlags();
		// Example: Terror has lasted 1.5 s and the flags now say Normal, so nothing changes until
		// stateTime passes 2 s. A Dead result switches at once.
		if (state != newState && (state == State.None || stateTime > MIN_STATE_TIME || newState == State.Dead))
		{
			SwitchState(newState);
		}
		// Runs every frame so the variant countdown keeps ticking; the switch below then sends the
		// current variant number to the animators.
		UpdateRandom();

		switch (state)
		{
			case State.Normal:
				headAnimator.SetInteger("randomNormal", randomNormal);
				if (guiHeadAnimator && guiHeadAnimator.gameObject.activeInHierarchy) guiHeadAnimator.SetInteger("randomNormal", randomNormal);
				break;
			case State.Terror:
				headAnimator.SetInteger("randomTerror", randomTerror);
				if (guiHeadAnimator && guiHeadAnimator.gameObject.activeInHierarchy) guiHeadAnimator.SetInteger("randomTerror", randomTerror);
				break;
		}
	}

	void UpdateFlags()
	{
		// check for animation changes
		ActionCode currentAction = player.avatarStateMachine.GetCurrentState();

		// Both reaper proximity and long air time count as terror.
		terror = MonoBehaviorSingleton<ReaperManager>.Instance.IsReaperClose || player.flags.airTime > TERROR_AIR_TIME;
		impact = (currentAction == ActionCode.HIT_WALL);
		// Any action code at or above AVATAR_DEAD counts as dead.
		dead = (currentAction >= ActionCode.AVATAR_DEAD);

		// happy is true only on the frame a vehicle is first gained, and every other frame clears
		// it. So Happy is chosen only when that same frame also passes the switch test in Update,
		// for example when the previous state had already lasted over two seconds.
		if (!hadVehicle && player.ActiveVehicle != null)
		{
			hadVehicle = true;
			happy = true;
		}
		else if (hadVehicle && player.ActiveVehicle == null)
		{
			hadVehicle = false;
			happy = false;
		}
		else
		{
			happy = false;
		}
	}

	State GetStateFromFlags()
	{
		// Priority order: Dead beats Impact, which beats Happy, then Terror, with Normal as the
		// fallback.
		if (dead)
		{
			return State.Dead;
		}
		else if (impact)
		{
			return State.Impact;
		}
		else if (happy)
		{
			return State.Happy;
		}
		else if (terror)
		{
			return State.Terror;
		}
		else
		{ 
			return State.Normal;
		}
	}

	void SwitchState(State newState)
	{
		// The state is set before the forced re-roll, so UpdateRandom picks a variant for the new
		// state and the switch below sends that fresh number.
		state = newState;
		stateTime = 0;
		UpdateRandom(true);

		// Every case writes all six parameters, so no flag from the previous state stays set. The
		// variant integer a state does not use is set to -1.
		switch (state)
		{ 
			case State.Dead:
				headAnimator.SetInteger("randomNormal", -1);
				headAnimator.SetInteger("randomTerror", -1);
				headAnimator.SetBool("terror", false);
				headAnimator.SetBool("impact", false);
				headAnimator.SetBool("dead", true);
				headAnimator.SetBool("happy", false);
				if (guiHeadAnimator && guiHeadAnimator.gameObject.activeInHierarchy)
				{
					guiHeadAnimator.SetInteger("randomNormal", -1);
					guiHeadAnimator.SetInteger("randomTerror", -1);
					guiHeadAnimator.SetBool("terror", false);
					guiHeadAnimator.SetBool("impact", false);
					guiHeadAnimator.SetBool("dead", true);
					guiHeadAnimator.SetBool("happy", false);
				}
			break;
			case State.Happy:
				headAnimator.SetInteger("randomNormal", -1);
				headAnimator.SetInteger("randomTerror", -1);
				headAnimator.SetBool("terror", false);
				headAnimator.SetBool("impact", false);
				headAnimator.SetBool("dead", false);
				headAnimator.SetBool("happy", true);
				if (guiHeadAnimator && guiHeadAnimator.gameObject.activeInHierarchy)
				{
					guiHeadAnimator.SetInteger("randomNormal", -1);
					guiHeadAnimator.SetInteger("randomTerror", -1);
					guiHeadAnimator.SetBool("terror", false);
					guiHeadAnimator.SetBool("impact", false);
					guiHeadAnimator.SetBool("dead", false);
					guiHeadAnimator.SetBool("happy", true);
				}
			break;
			case State.Impact:
				headAnimator.SetInteger("randomNormal", -1);
				headAnimator.SetInteger("randomTerror", -1);
				headAnimator.SetBool("terror", false);
				headAnimator.SetBool("impact", true);
				headAnimator.SetBool("dead", false);
				headAnimator.SetBool("happy", false);
				if (guiHeadAnimator && guiHeadAnimator.gameObject.activeInHierarchy)
				{
					guiHeadAnimator.SetInteger("randomNormal", -1);
					guiHeadAnimator.SetInteger("randomTerror", -1);
					guiHeadAnimator.SetBool("terror", false);
					guiHeadAnimator.SetBool("impact", true);
					guiHeadAnimator.SetBool("dead", false);
					guiHeadAnimator.SetBool("happy", false);
				}
			break;
			case State.Normal:
				headAnimator.SetInteger("randomNormal", randomNormal);
				headAnimator.SetInteger("randomTerror", -1);
				headAnimator.SetBool("terror", false);
				headAnimator.SetBool("impact", false);
				headAnimator.SetBool("dead", false);
				headAnimator.SetBool("happy", false);
				if (guiHeadAnimator && guiHeadAnimator.gameObject.activeInHierarchy)
				{
					guiHeadAnimator.SetInteger("randomNormal", randomNormal);
					guiHeadAnimator.SetInteger("randomTerror", -1);
					guiHeadAnimator.SetBool("terror", false);
					guiHeadAnimator.SetBool("impact", false);
					guiHeadAnimator.SetBool("dead", false);
					guiHeadAnimator.SetBool("happy", false);
				}
			break;
			case State.Terror:
				headAnimator.SetInteger("randomNormal", -1);
				headAnimator.SetInteger("randomTerror", randomTerror);
				headAnimator.SetBool("terror", true);
				headAnimator.SetBool("impact", false);
				headAnimator.SetBool("dead", false);
				headAnimator.SetBool("happy", false);

				if (guiHeadAnimator && guiHeadAnimator.gameObject.activeInHierarchy)
				{
					guiHeadAnimator.SetInteger("randomNormal", -1);
					guiHeadAnimator.SetInteger("randomTerror", randomTerror);
					guiHeadAnimator.SetBool("terror", true);
					guiHeadAnimator.SetBool("impact", false);
					guiHeadAnimator.SetBool("dead", false);
					guiHeadAnimator.SetBool("happy", false);
				}
			break;
		}
	}

	void UpdateRandom(bool force = false)
	{
		// Example: with 0.5 s left and a 0.6 s frame, the timer reaches -0.1 and a new variant is
		// rolled. force rolls regardless of the time left.
		nextAnimationUpdateTime -= Time.deltaTime;
		if (nextAnimationUpdateTime <= 0 || force)
		{
			switch (state)
			{ 
				case State.Normal:
					// Scales a 0..1 random value by the variant count and truncates it, e.g. 0.47
					// * 5 = 2.35 gives variant 2. The duration range is then read from the
					// matching row of normalAnimationDuration.
					randomNormal = (int)(Random.value * NORMAL_ANIMATIONS);
					nextAnimationUpdateTime = Random.Range(normalAnimationDuration[randomNormal][0], normalAnimationDuration[randomNormal][1]);
				break;
				 
				case State.Terror:
					// Same scheme with three terror variants, e.g. 0.9 * 3 = 2.7 gives variant 2
					// and a duration between 1 and 2 s.
					randomTerror = (int)(Random.value * TERROR_ANIMATIONS);
					nextAnimationUpdateTime = Random.Range(terrorAnimationDuration[randomTerror][0], terrorAnimationDuration[randomTerror][1]);
				break;

				default:
					// States without variants park the timer far in the future. The forced roll in
					// SwitchState resets it on the next state change.
					nextAnimationUpdateTime = 9999;
					break;
			}
		}
	}
}
