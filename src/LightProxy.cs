using UnityEngine;

/// <summary>
/// A place in the scene that wants a point light. While enabled it is on LightProxyManager's list,
/// which lends it one of its few lights when it is among the nearest ahead of the player; the
/// light then stands here with this proxy's colour, range and intensity.
/// </summary>
public class LightProxy : MonoBehaviour
{
	public Color lightColor = Color.white;
	public float lightRange = 10f;
	public float lightIntensity = 1f;

	[HideInInspector]
	public float distanceToPlayer;

	private Light assignedLight;

	public void OnEnable()
	{
		if (MonoBehaviorSingleton<LightProxyManager>.IsAvailable())
		{
			MonoBehaviorSingleton<LightProxyManager>.Instance.AddActiveProxy(this);
		}
	}

	public void OnDisable()
	{
		if (MonoBehaviorSingleton<LightProxyManager>.IsAvailable())
		{
			MonoBehaviorSingleton<LightProxyManager>.Instance.RemoveActiveProxy(this);
		}
	}

	public bool IsAssigned()
	{
		return assignedLight != null;
	}

	public void AssignLight(Light light)
	{
		assignedLight = light;
		light.transform.position = transform.position;
		light.color = lightColor;
		light.range = lightRange;
		light.intensity = lightIntensity;
	}

	/// <summary>
	/// Gives the light back (null when none was lent).
	/// </summary>
	public Light ReturnLight()
	{
		Light light = assignedLight;
		assignedLight = null;
		return light;
	}
}
