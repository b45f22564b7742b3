/*
 * Swings one part of the box open around Axis by Limit degrees at RotSpeed per second, reporting
 * Closed, Opening or Opened for the owning box to poll.
 */
using UnityEngine;

public class MysteryBoxPart : MonoBehaviour
{
	public enum States
	{
		Closed = 0,
		Opening,
		Opened,
	}

	public float RotSpeed = 100;
	public float Limit = 30;
	public Vector3 Axis = Vector3.right;
	public States State;

	private Quaternion quaternion;
	private float angle;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		Reset();
	}

	public void Reset()
	{
		angle = 0;
		quaternion = Quaternion.identity;
		transform.localRotation = quaternion;
		State = States.Closed;
	}

	public void Open()
	{
		// Each Open starts again from the closed rotation.
		Reset();
		State = States.Opening;
	}

	private void Update()
	{
		if (State == States.Opening)
		{
			angle += RotSpeed * Time.deltaTime;
			// Clamped to Limit with the sign of travel, so a negative RotSpeed opens to -Limit.
			if (Mathf.Abs(angle) >= Limit)
			{
				if (angle < 0)
				{
					angle = -Limit;
				}
				else
				{
					angle = Limit;
				}
				State = States.Opened;
			}
			quaternion = Quaternion.AngleAxis(angle, Axis);
			transform.localRotation = quaternion;
		}
	}
}
