/*
 * Tints each child GUI3DObject's material to BackgroundColor whenever the transition manager
 * enters a state not listed in ForegroundStates. Entering a listed state restores the colours
 * captured in Awake. The handler is subscribed only when both children and ForegroundStates exist.
 * A non-null colors array tells OnDestroy that there is a subscription to remove.
 */
using UnityEngine;

public class DarkenObjectsOnBackground : MonoBehaviour
{
	public string[] ForegroundStates;
	public Color BackgroundColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

	private GUI3DObject[] objects;
	private Color[] colors;
	
	void Awake()
	{
		objects = GetComponentsInChildren<GUI3DObject>(true);
		if (objects != null && objects.Length > 0 && ForegroundStates != null && ForegroundStates.Length > 0)
		{
			colors = new Color[objects.Length];
			for (int i = 0; i < objects.Length; ++i)
			{
				GUI3DObject obj = objects[i];
				colors[i] = obj.color;
			}
			MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState += OnChangeState;
		}
	}

	void OnDestroy()
	{
		if (colors != null && MonoBehaviorSingleton<GUI3DManager>.IsAvailable())
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState -= OnChangeState;
		}
	}
	
	private void OnChangeState(string state)
	{
		foreach (string s in ForegroundStates)
		{
			if (s == state)
			{
				for (int i = 0; i < objects.Length; ++i)
				{
					GUI3DObject obj = objects[i];
					if (obj.renderer != null && obj.renderer.sharedMaterial != null)
					{
						// sharedMaterial is changed in place, so every renderer using the same
						// material changes colour too.
						obj.renderer.sharedMaterial.color = colors[i];
					}
				}
				return;
			}
		}
		for (int i = 0; i < objects.Length; ++i)
		{
			GUI3DObject obj = objects[i];
			if (obj.renderer != null && obj.renderer.sharedMaterial != null)
			{
				obj.renderer.sharedMaterial.color = BackgroundColor;
			}
		}
	}
}
