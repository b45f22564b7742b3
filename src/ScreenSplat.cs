using UnityEngine;

/// <summary>
/// A blood splat on the HUD. It starts at maxAlpha, fades to nothing over fadeTime and then goes
/// back to the ScreenSplatManager's pool. The alpha is held; nothing is drawn.
/// </summary>
public class ScreenSplat : MonoBehaviour
{
	public GameObject childMesh;

	public float fadeTime = 1.5f;

	[HideInInspector]
	public float maxAlpha = 1f;

	[HideInInspector]
	public float alpha;

	private float time;

	public void Initialize()
	{
		time = 0f;
		alpha = maxAlpha;
	}

	public void Update()
	{
		time += Time.deltaTime;
		alpha = maxAlpha * (1f - Mathf.Clamp01(time / fadeTime));
		if (time >= fadeTime)
		{
			MonoBehaviorSingleton<ScreenSplatManager>.Instance.ReturnSplat(this);
		}
	}
}
