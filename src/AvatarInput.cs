using UnityEngine;

/// <summary>
/// The avatar's commands for this step: steering (HorizontalRotation, -1 to 1), jump, brake,
/// swipe and use-vehicle. A subclass fills them in OnUpdateInput. JumpDown, JumpReleased and Swipe
/// are one-shot: they stay set until the state machine has seen them (InputProcessed).
/// </summary>
public class AvatarInput : MonoBehaviour
{
	private Avatar owner;

	public bool Jump { get; set; }

	public bool JumpDown { get; set; }

	public bool JumpReleased { get; set; }

	public bool Brake { get; set; }

	public bool BrakeSlalom { get; set; }

	public bool Swipe { get; set; }

	public bool UseVehicle { get; set; }

	public float HorizontalRotation { get; set; }

	/// <summary>
	/// The avatar on the same object.
	/// </summary>
	public Avatar avatar
	{
		get
		{
			if (owner == null)
			{
				owner = GetComponent<Avatar>();
			}
			return owner;
		}
	}

	/// <summary>
	/// A tap, click, space or return this frame skips a screen or a wait.
	/// </summary>
	public static bool IsSkipPressed()
	{
		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
		{
			return true;
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				return true;
			}
		}
		return false;
	}

	public void UpdateInput()
	{
		OnUpdateInput();
	}

	public void InputProcessed()
	{
		JumpDown = false;
		JumpReleased = false;
		Swipe = false;
	}

	public void Reset()
	{
		Jump = false;
		JumpDown = false;
		JumpReleased = false;
		Brake = false;
		BrakeSlalom = false;
		Swipe = false;
		UseVehicle = false;
		HorizontalRotation = 0f;
		OnReset();
	}

	protected virtual void OnUpdateInput()
	{
	}

	protected virtual void OnReset()
	{
	}
}
