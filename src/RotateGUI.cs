/*
 * Spins an object about Axis at Speed degrees per second on the GUI manager's delta time, keeping
 * angle within 0 to 360, and can stop it at a target angle.
 */
using UnityEngine;

public class RotateGUI : MonoBehaviour
{
	public float angle;
	public float Speed = 100;
	public Vector3 Axis = Vector3.forward;

	private float origSpeed;
	private float toAngle;
	private bool freeRot = true;
	private bool greater;

	private void Awake()
	{
		origSpeed = Speed;
	}

	public void RotateFree()
	{
		freeRot = true;
		Speed = origSpeed;
	}
	
	public void RotateTo(float angle)
	{
		// A stopped rotator falls back to the speed saved in Awake.
		RotateTo(angle, Speed != 0 ? Speed : origSpeed);
	}

	public void RotateTo(float angle, float newSpeed)
	{
		freeRot = false;
		toAngle = angle;
		Speed = newSpeed;
		// greater marks a target behind the current angle in the turning direction, so the angle
		// must wrap once before it can stop.
		if ((Speed > 0 && this.angle > toAngle) || 
			(Speed < 0 && this.angle < toAngle))
		{
			greater = true;
		}
	}

	private void OnEnable()
	{
		angle = 0;
		toAngle = 0;
		freeRot = true;
		Speed = origSpeed;
	}

	private void Update()
	{
		angle += Speed * MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
		// Wraps by jumping to the opposite bound rather than adding or subtracting 360.
		if (angle < 0)
		{
			angle = 360;
		}
		if (angle > 360)
		{
			angle = 0;
		}

		if (!freeRot)
		{
			if (greater)
			{
				if ((Speed > 0 && angle < toAngle) || (Speed < 0 && angle > toAngle))
				{
					greater = false;
				}
			}
			else if ((Speed > 0 && angle >= toAngle) || (Speed < 0 && angle <= toAngle))
			{
				// Stops by zeroing Speed; RotateFree restores the original speed.
				Speed = 0;
				angle = toAngle;
			}
		}

		transform.localRotation = Quaternion.AngleAxis(angle, Axis);
	}
}
