using UnityEngine;

/// <summary>
/// Turns the sun (this object, e.g. the directional light) through the sky during a run: it rises
/// from startAngle and goes round once every cycleLength seconds of play. Reset puts it back.
/// </summary>
public class SunCycleManager : MonoBehaviorSingleton<SunCycleManager>
{
	public float startAngle = 50f;
	public float yaw = -30f;
	public float cycleLength = 600f;

	private float cycleTime;

	protected override void Initialize()
	{
		Reset();
	}

	public void Update()
	{
		if (PauseManager.Pause)
		{
			return;
		}
		cycleTime += Time.deltaTime;
		ApplyAngle();
	}

	public void Reset()
	{
		cycleTime = 0f;
		ApplyAngle();
	}

	private void ApplyAngle()
	{
		transform.rotation = Quaternion.Euler(startAngle + 360f * cycleTime / cycleLength, yaw, 0f);
	}
}
