using UnityEngine;

/// <summary>
/// The full-screen flash: a colour over the picture whose alpha fades back to none at fadeSpeed a
/// second. Reset clears it at once.
/// </summary>
public class FlashFX : MonoBehaviorSingleton<FlashFX>
{
	public Color flashColor = Color.white;
	public float fadeSpeed = 2f;

	protected override void Initialize()
	{
		Reset();
	}

	public void Update()
	{
		flashColor.a = Mathf.MoveTowards(flashColor.a, 0f, fadeSpeed * Time.deltaTime);
	}

	public void Reset()
	{
		flashColor.a = 0f;
	}
}
