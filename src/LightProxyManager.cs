/*
 * Shares a pool of four vertex-mode point lights among registered LightProxy objects. Every 15th
 * frame it measures each proxy's distance to the player, sorts the proxies nearest first, and
 * hands free lights to unassigned proxies at the front. RemoveActiveProxy returns a proxy's light
 * to the pool, switched off.
 */
using UnityEngine;
using System.Collections.Generic;

// this class support modern lights being positioned in the scene in a way that LightProxy modules can use them more efficently
public class LightProxyManager : MonoBehaviorSingleton<LightProxyManager>
{
	private static int MAX_LIGHTS = 4;

	private static int UPDATE_FREQUENCY = 15; //light assignement process frequency

	private List<Light> lights;
	private List<LightProxy> proxies;
	private PlayerAvatar player;

	private int frameCounter;

	protected override void Initialize()
	{
		lights = new List<Light>();
		proxies = new List<LightProxy>();

		player = CharHelper.GetAvatar();

		InitializeLights();
	}

	protected void InitializeLights()
	{
		for(int i = 0; i < MAX_LIGHTS; i++)
		{
			var go = new GameObject("Light" + i + " (proxied)");
			lights.Add(go.AddComponent<Light>());
			lights[i].renderMode = LightRenderMode.ForceVertex;
			lights[i].type = LightType.Point;
			go.SetActive(false);
		}
	}

	/// <summary>
	/// The absolute distances are compared directly, so a small gap is never truncated to zero.
	/// </summary>
	protected static int CompareProxy(LightProxy p1, LightProxy p2)
	{
		// Proxies behind the player carry negative infinity, which Abs turns into positive
		// infinity, so they sort after every proxy ahead.
		return Mathf.Abs(p1.distanceToPlayer).CompareTo(Mathf.Abs(p2.distanceToPlayer));
	}

	public void Update()
	{
		if(frameCounter == 0)
		{
			UpdateDistances();
			proxies.Sort(CompareProxy);
			AssignAvailableLights();
		}

		// frameCounter cycles 0 to 14, so distances, sorting and assignment run once every 15
		// frames.
		frameCounter = (frameCounter == UPDATE_FREQUENCY - 1) ? 0 : (frameCounter + 1);
	}

	protected void AssignAvailableLights()
	{
		// Checks at most as many proxies as there were free lights when the loop started, always
		// taking the light at the front of the pool.
		for(int i = 0, j = 0, n = lights.Count; j < n; j++, i++)
		{
			if(i < proxies.Count && !proxies[i].IsAssigned())
			{
				lights[0].gameObject.SetActive(true);
				proxies[i].AssignLight(lights[0]);
				lights.RemoveAt(0);
			}
		}
	}

	protected void UpdateDistances()
	{
		var forward = player.physics.lastChunkBelowHitInfo.hitForward;

		for(int i = 0; i < proxies.Count; i++)
		{
			Vector3 pos = proxies[i].transform.position;
			Vector3 offset = (pos - player.trans.position);
			float distance = offset.magnitude;

			// A negative dot product with the track's forward direction means the proxy is behind
			// the player.
			if(Vector3.Dot(offset, forward) < 0)
			{
				distance = float.NegativeInfinity;
			}
			 
			proxies[i].distanceToPlayer = distance;
		}
	}

	public void AddActiveProxy(LightProxy p)
	{
		if(!proxies.Contains(p))
		{
			proxies.Add(p);
		}
	}

	public void RemoveActiveProxy(LightProxy p)
	{
		var light = p.ReturnLight();
		if(light)
		{
			light.gameObject.SetActive(false);
			lights.Add(light);
		}

		if(proxies.Contains(p))
		{
			proxies.Remove(p);
		}
	}
}
