/*
 * Turns tutorial button presses and releases into static flags and values on AccelerationManager,
 * choosing the action by the pressed object's name. The addspeed, jump and brake buttons move 2
 * units toward negative local z while pressed and return to their start position on release.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour
{

	public GUI3DButton button;

	private Vector3 originalPos;
	private Vector3 targetPos;

	public ActionType actType;
	/// <summary>
	/// True until the first press after a release, so jumpFirst or brakeFirst is set only on that
	/// first press. The jump and brake cases share it.
	/// </summary>
	bool isFirst = true;

	void Awake()
	{
		if (button == null)
		{
			button = gameObject.GetComponent<GUI3DButton>();
		}

		button.ReleaseEvent += OnRelease;
		button.PressEvent += OnPress;

		originalPos = transform.localPosition;
		// Vector3.forward is (0,0,1), so the pressed position is originalPos minus (0,0,2).
		targetPos = originalPos - 2 * Vector3.forward;
	}

	void OnRelease(GUI3DOnReleaseEvent evt)
	{
		Debug.Log("释放按钮：");
		switch (evt.Target.name)
		{
			case "controlbutton":

				break;
			case "addspeed":
				transform.localPosition = originalPos;
				// Releasing addspeed or jump clears jump and jumpFirst and sets jumpRelease.
				AccelerationManager.jump = false;
				AccelerationManager.jumpFirst = false;
				AccelerationManager.jumpRelease = true;
				break;
			case "jump":
				transform.localPosition = originalPos;
				isFirst = true;
				AccelerationManager.jump = false;
				AccelerationManager.jumpFirst = false;
				AccelerationManager.jumpRelease = true;
				break;
			case "brake":
				transform.localPosition = originalPos;
				AccelerationManager.brake = false;
				AccelerationManager.brakeFirst = false;
				isFirst = true;
				break;
			case "leftbutton":
				AccelerationManager.accelerationValue = 0;
				break;
			case "rightbutton":
				AccelerationManager.accelerationValue = 0;
				break;
		}
	}

	void OnPress(GUI3DOnPressEvent evt)
	{
		switch (evt.Target.name)
		{
			case "leftbutton":
				// Steering adds delta time for each press event, clamped to -1..1; at 0.02 seconds
				// per event, 50 events reach full left. Releasing either side snaps it back to 0.
				AccelerationManager.accelerationValue -= Time.deltaTime;
				AccelerationManager.accelerationValue = Mathf.Clamp(AccelerationManager.accelerationValue, -1, 1);
				break;
			case "rightbutton":
				AccelerationManager.accelerationValue += Time.deltaTime;
				AccelerationManager.accelerationValue = Mathf.Clamp(AccelerationManager.accelerationValue, -1, 1);
				break;
			case "addspeed":
				transform.localPosition = targetPos;
				AccelerationManager.jump = true;
				break;
			case "jump":
				transform.localPosition = targetPos;
				// Only the first press after a release sets jumpFirst; later presses without a
				// release clear it.
				if (isFirst)
				{
					isFirst = false;
					AccelerationManager.jumpFirst = true;
				}
				else
				{
					AccelerationManager.jumpFirst = false;
				}
				break;
			case "brake":
				transform.localPosition = targetPos;
				if (isFirst)
				{
					isFirst = false;
					AccelerationManager.brakeFirst = true;
				}
				else
				{
					AccelerationManager.brakeFirst = false;
				}
				AccelerationManager.brake = true;
				break;
		}
	}
	// Use this for initialization
	void Start()
	{

		
	}

	// Update is called once per frame
	void Update()
	{

	}
}
