/*
 * Animates a progress bar from one value to another over a set time, blending its colour toward
 * white. Given an array of stage values, it plays them in order: each stage starts from the bar's
 * current value, and there is a 1.5 second pause between stages. A new ActionBar call restarts the
 * animation from the values it is given.
 */
using UnityEngine;

public class ProgressManager : MonoBehaviour 
{

	bool startAction = false;
	float startTime;
	GUI3DProgressBar ControlBar;

	float fromValue;
	float targetValue;
	float persistTime;


	bool changeColor = false;
	Color ColorValue;

	/// <summary>
	/// The code shown never reads this.
	/// </summary>
	Color[] colors = new Color[]{Color.white, Color.green, Color.blue};


	float[] stageValues;
	int stageNum = 0;


	bool nextStage = false;

	float nextTime = 0;


	float deltaTime;

	void Awake()
	{
		ControlBar = GetComponent<GUI3DProgressBar>();
	}

	void Update ()
	{
		if(startAction)
		{
			UpdateAction();
		}


		// After a stage ends, waits 1.5 seconds before starting the next one, reusing the duration
		// of the previous stage.
		if(nextStage)
		{
			nextTime += Time.deltaTime;
			if(nextTime > 1.5f)
			{
				StartNextProgress();
			}
		}
	}

	void StartNextProgress()
	{
		nextTime = 0;
		nextStage = false;
		ActionBar((float)ControlBar.Progress, stageValues[stageNum], persistTime);
	}

	
	/// <summary>
	/// Stores the stage list and animates to its first value. For example, values {30, 60} with a
	/// timer of 2 go 0 to 30 over 2 s, pause, then go 30 to 60 over 2 s.
	/// </summary>
	public void ActionBar(float progress, float[] values, float timer)
	{
		if(values != null && values.Length >0)
		{
			stageValues = values;
			stageNum = 0;
		}else{
			stageValues = null;
			stageNum = 0;
		}

		ActionBar(progress , values[stageNum] , timer, Color.white) ;
	}



	public void ActionBar(float progress, float targetNum, float timer)
	{
		ActionBar(progress , targetNum , timer, Color.white) ;
	}


	void ActionBar(float fromNum, float targetNum, float timer, Color targetColor)
	{
		startAction = true;
		startTime = Time.time;
		
		deltaTime = 0f;

		fromValue = fromNum;
		
		targetValue = targetNum;

		persistTime = timer;
		
		ColorValue = targetColor;
	}

	void UpdateAction()
	{
		deltaTime += Time.deltaTime;

		// Mathf.Lerp clamps its fraction to 0..1, so the value stops at targetValue even if a
		// frame overshoots the duration. The result is truncated to an integer.
		float t =(int) Mathf.Lerp(fromValue, targetValue, deltaTime / persistTime);



		ControlBar.Progress = (int)t;
		// Each frame blends from the bar's current colour rather than a fixed start, so the colour
		// closes in on the target faster than linearly.
		ControlBar.SetColor(Color.Lerp( ControlBar.Color,  ColorValue, deltaTime / persistTime));
		
		if(deltaTime >= persistTime)
		{
			startAction = false;

			// Stages remain, so the next one is queued for Update instead of starting at once.
			if(stageValues != null && stageNum + 1 < stageValues.Length)
			{
				Debug.Log("Bar 动画   暂停");
				stageNum ++;
				nextStage = true;
			}else{
				Debug.Log("Bar 动画   完成");
			}
		}
	}
}
