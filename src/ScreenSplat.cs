using UnityEngine;

/// <summary>
/// A blood splat on the HUD. It lasts fadeTime and then goes back to the ScreenSplatManager's
/// pool; nothing is drawn.
/// </summary>
public class ScreenSplat : MonoBehaviour
{
	public GameObject childMesh;

	public float fadeTime = 1.5f;

	[HideInInspector]
	public float maxAlpha = 1f;

	private float time;

	public void Initialize()
	{
		time = 0f;
	}

	public void Update()
	{
		time += Time.deltaTime;
		if (time >= fadeTime)
		{
			MonoBehaviorSingleton<ScreenSplatManager>.Instance.ReturnSplat(this);
		}
	}
}
