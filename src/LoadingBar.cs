/*
 * Fills a progress bar and percentage label while a scene loads through the static oper, then lets
 * the scene activate.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour 
{
	public static AsyncOperation oper;

	public GUI3DProgressBar bar;

	public GUI3DText barNum;

	void Awake()
	{
		bar.Progress = 0;

		barNum.Text = "0%";
	}


	float progress;

	float timer = 20;

	void Update()
	{
		if(oper == null)
		{
			return;
		}

		// Unity holds AsyncOperation progress at 0.9 until scene activation is allowed, and 0.9 *
		// 113 truncates to 101. That ceiling is what lets timer pass 100 and trigger the
		// activation below.
		progress = (int )Mathf.Lerp(0, 113, oper.progress);

		// timer climbs one unit per frame but is clamped to the real progress, so the bar never
		// runs ahead of the load.
		timer ++;

		timer = Mathf.Clamp(timer, 0, progress);

		bar.Progress = Mathf.Clamp((int) timer, 0, 100);

		barNum.Text = Mathf.Clamp((int) timer, 0, 100) + "%";


		if(timer > 100)
		{
			Debug.Log("加载进入" + oper);
			oper.allowSceneActivation = true;
			oper = null;
			enabled = false;
		}


	}
}
