using UnityEngine;

/// <summary>
/// The game's access to a Moga game controller. No Moga controller SDK is present in this build,
/// so no controller is ever connected: every button reads as up and the stick as centred.
/// </summary>
public class MogaInput : MonoBehaviorSingleton<MogaInput>
{
	public bool IsConnected()
	{
		return false;
	}

	public bool IsProVersion()
	{
		return false;
	}

	public float GetAxisX()
	{
		return 0f;
	}

	public bool GetButtonA()
	{
		return false;
	}

	public bool GetButtonADown()
	{
		return false;
	}

	public bool GetButtonAUp()
	{
		return false;
	}

	public bool GetButtonB()
	{
		return false;
	}

	public bool GetButtonBDown()
	{
		return false;
	}

	public bool GetButtonL2()
	{
		return false;
	}

	public bool GetButtonR2()
	{
		return false;
	}

	public bool GetButtonSelectDown()
	{
		return false;
	}

	public bool GetButtonStartDown()
	{
		return false;
	}
}
