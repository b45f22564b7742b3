/*
 * Turns raw device input into the avatar's steering, jump, brake, swipe and vehicle-use values on
 * each input update. OnUpdateInput first clears five per-frame side flags. It then fills them,
 * plus HorizontalRotation, from either the mobile path (tilt, gamepads, touches) or the keyboard
 * path. UpdateInputFromFlags maps the left side to braking and the right side to jumping, and
 * redirects either to vehicle use when a fuelled vehicle forbids that action. Last,
 * ignoreMovementInput zeroes the movement outputs; OnReset turns that switch off.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerAvatarInput : AvatarInput
{
	/// <summary>
	/// Fraction of the screen height a touch must travel vertically to count as a swipe; on a
	/// 1920-pixel-tall screen that is more than 633.6 pixels.
	/// </summary>
	private const float SWIPE_SCREEN_HEIGHT = 0.33f;

	public AnimationCurve Curve;
	public bool UseCurve;
	public bool ignoreMovementInput = false;

	/// <summary>
	/// Tilt magnitude that gives full steering on the mobile path; larger values are clamped.
	/// </summary>
	public float MaxInputAccelerationY = 0.3f;
	/// <summary>
	/// Steering magnitude above which braking also counts as slalom braking.
	/// </summary>
	public float BrakingSlalomInputDeadZone = 0.25f;

	/// <summary>
	/// Start position of each touch, keyed by finger id and kept across frames so a swipe can be
	/// measured when the touch ends. The next touch with the same id overwrites the entry.
	/// </summary>
	Dictionary<int, Vector2> touchStartPositionByFingerId = new Dictionary<int, Vector2>();

	/// <summary>
	/// The left side means brake and the right side means jump. All five flags are cleared at the
	/// start of every OnUpdateInput.
	/// </summary>
	bool rightSidePressed;
	bool rightSidePressedFirstTime;
	bool rightSideReleased;
	bool leftSidePressed;
	bool leftSidePressedFirstTime;
	
	protected override void OnUpdateInput()
	{
		rightSidePressed = false;
		rightSidePressedFirstTime = false;
		rightSideReleased = false;
		leftSidePressed = false;
		leftSidePressedFirstTime = false;

		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.BlackBerryPlayer ||
			Application.platform == RuntimePlatform.WP8Player ||
			Application.platform == RuntimePlatform.MetroPlayerARM ||
			Application.platform == RuntimePlatform.MetroPlayerX64 ||
			Application.platform == RuntimePlatform.MetroPlayerX86)
		{
			UpdateInputMobileFlags();
		}
		else
		{
			UdpateInputKeyboardFlags();
		}

		// Runs after the platform path so that BrakeSlalom sees this frame's HorizontalRotation.
		UpdateInputFromFlags();

		// Applied last, so it overrides whatever the device paths and vehicle rules produced.
		// JumpReleased is left as it is.
		if (ignoreMovementInput)
		{
			HorizontalRotation = 0;
			Swipe = false;
			
			UseVehicle = false;
			Jump = false;
			JumpDown = false;

			Brake = false;
			BrakeSlalom = false;
		}
	}

	void UpdateInputFromFlags()
	{
		// Jumping passes through when there is no vehicle, when the vehicle allows it, or when the
		// vehicle is out of fuel.
		if (avatar.ActiveVehicle == null || avatar.ActiveVehicle.allowJumping || !avatar.ActiveVehicle.HasFuel)
		{
			Jump = rightSidePressed;
			// The OR keeps a value that is already true. Within this class only the vehicle branch
			// below and ignoreMovementInput set these back to false.
			JumpDown = JumpDown || rightSidePressedFirstTime;
			JumpReleased = JumpReleased || rightSideReleased;
		}
		else
		{
			Jump = false;
			JumpDown = false;
			JumpReleased = false;
		}
		
		if (avatar.ActiveVehicle == null || avatar.ActiveVehicle.allowBraking || !avatar.ActiveVehicle.HasFuel)
		{
			Brake = leftSidePressed;
			// Example: Brake held with HorizontalRotation -0.4 gives BrakeSlalom true, since 0.4
			// exceeds the default 0.25 dead zone.
			BrakeSlalom = Brake && Mathf.Abs(HorizontalRotation) > BrakingSlalomInputDeadZone;
		}
		else
		{
			Brake = false;
			BrakeSlalom = false;
		}
		
		if (avatar.ActiveVehicle != null && avatar.ActiveVehicle.HasFuel)
		{
			// With a fuelled vehicle, pressing a side whose action the vehicle forbids becomes
			// vehicle use instead.
			bool brakeSwipe = (!avatar.ActiveVehicle.allowBraking && leftSidePressed);
			bool jumpSwipe = (!avatar.ActiveVehicle.allowJumping && rightSidePressed);

			if (brakeSwipe || jumpSwipe)
			{
				// Multi sets UseVehicle on every frame the side is held; Single sets it only on
				// the frame the side is first pressed.
				if (avatar.ActiveVehicle.inputMode == VehicleInputMode.Multi)
				{
					//Force vehicle destroy for multiple presses
					UseVehicle = true;
				}
				else if (avatar.ActiveVehicle.inputMode == VehicleInputMode.Single)
				{
					if ((brakeSwipe && leftSidePressedFirstTime) || (jumpSwipe && rightSidePressedFirstTime))
					{
						UseVehicle = true;
					}
					else
					{
						UseVehicle = false;
					}
				}
			}
			else
			{
				UseVehicle = false;
			}
		}
		else
		{
			UseVehicle = false;
		}
	}

	void UdpateInputKeyboardFlags()
	{
		if (UseCurve)
		{
			// When enabled, Curve reshapes the raw axis value.
			HorizontalRotation = Curve.Evaluate(Input.GetAxisRaw("Horizontal"));
		}
		else
		{
			HorizontalRotation = Input.GetAxisRaw("Horizontal");
		}
		// Z brakes and X jumps, combined with AccelerationManager's flags.
		leftSidePressed = AccelerationManager.brake || Input.GetKey(KeyCode.Z);
		leftSidePressedFirstTime = AccelerationManager.brakeFirst || Input.GetKeyDown(KeyCode.Z);
		rightSidePressed = AccelerationManager.jump || Input.GetKey(KeyCode.X);
		rightSidePressedFirstTime = AccelerationManager.jumpFirst || Input.GetKeyDown(KeyCode.X);
		rightSideReleased = AccelerationManager.jumpRelease || Input.GetKeyUp(KeyCode.X);
		// Space sets Swipe through the OR, the same way the touch swipe path does.
		Swipe = Swipe || Input.GetKeyDown(KeyCode.Space);
	}

	void UpdateInputMobileFlags()
	{
		float axis = Input.GetAxisRaw("Horizontal");
		float ignoreUp = 0.1f;
		bool ignoreMove = false;

		// Axis values under 0.1 in magnitude are treated as no movement.
		if (Mathf.Abs(axis) < ignoreUp)
		{
			ignoreMove = true;
		}
		if (QualityManager.IsNvidiaShield())
		{
			if (!ignoreMove)
        	{
        	    if (UseCurve)
        	    {
        	        HorizontalRotation = Curve.Evaluate(Input.GetAxisRaw("Horizontal"));
        	    }
        	    else
        	    {
        	        HorizontalRotation = Input.GetAxisRaw("Horizontal");
        	    }
        	}
        	else
        	{
        	    HorizontalRotation = 0f;
        	}
		}
		else if (Application.platform == RuntimePlatform.Android && MogaInput.Instance.IsConnected())
		{
			if (UseCurve)
			{
                HorizontalRotation = Curve.Evaluate(MogaInput.Instance.GetAxisX());
			}
			else
			{
				HorizontalRotation = MogaInput.Instance.GetAxisX();
			}
		}
		else
		{
            if (UseCurve)
			{
				// Tilt is always added; the axis contribution is dropped inside the 0.1 dead zone.
				HorizontalRotation = Curve.Evaluate(Input.acceleration.x) + Curve.Evaluate(Input.GetAxisRaw("Horizontal")) * (ignoreMove ? 0f : 1f);
			}
			else 
			{
                HorizontalRotation = Input.acceleration.x + Input.GetAxisRaw("Horizontal") * (ignoreMove ? 0f : 1f);
			}
		}
		// Clamps to ±MaxInputAccelerationY and then divides by it, giving a value in -1..1. For
		// example, tilt 0.15 with the default 0.3 gives 0.5, and tilt 0.45 clamps to 0.3 and gives
		// 1.
		HorizontalRotation = Mathf.Sign(HorizontalRotation) * Mathf.Min(Mathf.Abs(HorizontalRotation), MaxInputAccelerationY);
		HorizontalRotation = HorizontalRotation / MaxInputAccelerationY;

		// UpdateInputFromFlags recomputes UseVehicle afterwards.
		if (avatar.ActiveVehicle == null || avatar.ActiveVehicle.inputMode == VehicleInputMode.Multi)
		{
			UseVehicle = false;
		}

		if (QualityManager.IsNvidiaShield()) 
		{
			// On this device, joystick button 0 jumps and button 3 brakes.
			rightSidePressed = Input.GetKey(KeyCode.Joystick1Button0);
			rightSidePressedFirstTime = Input.GetKeyDown(KeyCode.Joystick1Button0);
			rightSideReleased = Input.GetKeyUp(KeyCode.Joystick1Button0);
			leftSidePressed = Input.GetKey(KeyCode.Joystick1Button3);
			leftSidePressedFirstTime = Input.GetKeyDown(KeyCode.Joystick1Button3);
		} 
		else if (Application.platform == RuntimePlatform.Android && MogaInput.Instance.IsConnected())
		{
			rightSidePressed = MogaInput.Instance.GetButtonA() || MogaInput.Instance.GetButtonR2();
			rightSidePressedFirstTime = MogaInput.Instance.GetButtonADown();
            rightSideReleased = MogaInput.Instance.GetButtonAUp();
            leftSidePressed = MogaInput.Instance.GetButtonB() || MogaInput.Instance.GetButtonL2();
			leftSidePressedFirstTime = MogaInput.Instance.GetButtonBDown();
		}
		else
		{
			// The fallback merges AccelerationManager, keyboard Z, X and Return, and gamepad
			// buttons.
			leftSidePressed = AccelerationManager.brake || Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.Joystick1Button3);
			leftSidePressedFirstTime = AccelerationManager.brakeFirst || Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Joystick1Button3);
			rightSidePressed = AccelerationManager.jump || Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.Joystick1Button0);
			rightSidePressedFirstTime = AccelerationManager.jumpFirst || Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0);
			rightSideReleased = AccelerationManager.jumpRelease || Input.GetKeyUp(KeyCode.X) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Joystick1Button0);

			// check for swipes
			for (int i = 0; i < Input.touches.Length; ++i)
			{
				Touch touch = Input.touches[i];

				if (touch.phase == TouchPhase.Began)
				{
					//Handle touch start position.
					touchStartPositionByFingerId[touch.fingerId] = touch.position;
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					//if touch ends but its not registered as start position for some reason ignore it.                
					if (!touchStartPositionByFingerId.ContainsKey(touch.fingerId))
						continue;

					Vector2 fingerStart = touchStartPositionByFingerId[touch.fingerId];              
					Vector2 fingerDistance = touch.position - fingerStart;
	
					// Only vertical distance counts; e.g. 700 pixels of travel on a
					// 1920-pixel-tall screen exceeds 633.6 and sets Swipe.
					if (Mathf.Abs(fingerDistance.y) > Screen.height * SWIPE_SCREEN_HEIGHT)
					{
						Swipe = true;
					}
				}
			}
		}
	}

	protected override void OnReset()
	{
		// Movement input comes back on after a reset.
		ignoreMovementInput = false;
	}
}
