using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lightning strikes of a storm, made once and handed out again. A strike that is switched
/// off is free. At most maxLightnings stand at once; asking for more answers null. Strikes are
/// tagged "Lightning" on the damaging layer 15, so the avatar dies of electrocution by them.
/// </summary>
public class LightningPool : MonoBehaviorSingleton<LightningPool>
{
	private const int DAMAGER_LAYER = 15;

	public int maxLightnings = 6;

	/// <summary>
	/// The character tint of the storm's light.
	/// </summary>
	public Color characterBaseTint = Color.white;

	private List<Lightning> lightnings = new List<Lightning>();

	/// <summary>
	/// A free strike, on for a life between the two values, not moving; null when all are in use.
	/// </summary>
	public GameObject GetLightning(float minLife, float maxLife)
	{
		Lightning lightning = null;
		for (int i = 0; i < lightnings.Count; i++)
		{
			if (!lightnings[i].gameObject.activeSelf)
			{
				lightning = lightnings[i];
				break;
			}
		}
		if (lightning == null)
		{
			if (lightnings.Count >= maxLightnings)
			{
				return null;
			}
			GameObject go = new GameObject("Lightning");
			go.tag = "Lightning";
			go.layer = DAMAGER_LAYER;
			go.transform.parent = transform;
			go.AddComponent<Collider>();
			lightning = go.AddComponent<Lightning>();
			lightnings.Add(lightning);
		}
		lightning.move = false;
		lightning.life = Random.Range(minLife, maxLife);
		lightning.gameObject.SetActive(true);
		return lightning.gameObject;
	}

	/// <summary>
	/// Switches every strike off.
	/// </summary>
	public void ReturnAll()
	{
		for (int i = 0; i < lightnings.Count; i++)
		{
			lightnings[i].gameObject.SetActive(false);
		}
	}

	public void Reset()
	{
		ReturnAll();
	}
}
