using UnityEngine;
using System.Collections.Generic;

// Object with monobehavior pool script
public class PoolGameObject : MonoBehaviour 
{
	// This property will be checked before using this object
	// for example, someone call Destroy() function for this object
	// then when we loop for finding next object we will ignore this false object
	[HideInInspector]
	public bool IsDestroyed;

	// Reference to the specific pool
	[HideInInspector]
	public Pool Pool;

	void Awake() {
		IsDestroyed = false;
	}

	void OnDestroy()
	{
		IsDestroyed = true;
	}

	/// <summary>
	/// A disabled object is flagged the same as a destroyed one, so an inactive pooled object also
	/// reads as destroyed.
	/// </summary>
	void OnDisable() {
		IsDestroyed = true;
	}

	void OnEnable() {
		IsDestroyed = false;
	}

	// Recycle this object
	public void Recycle()
	{
		// Uses Unity's object truth test, so an unset or destroyed Pool skips recycling without
		// error.
		if (Pool)
		{
			Pool.Recycle(this);
		}
	}
}

// 
// Pool Manager Script
//
// Create all objects need pool in the begining of scene loaded.
// We can use GetPool method to get reference from the Pool dictionary
//
// This should be as light on the GC as possible.
// Ideal usage is to prespawn everything that can use "pool", 
// so when you need to use "Instantiate/Destroy", just use GetNextObject and Recycle to reuse the objects.
//
// Caution: 
// Pooled GameObject's parents should be terminal, or else this won't work as desired.
//
public class PoolManager : MonoBehaviorSingleton<PoolManager>
{
	public Pool[] Pool;

	// Pool dictionary
	private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    protected override void Initialize()
	{
		// Prepare the pool's
		foreach (Pool pool in Pool)
		{
			// Initialize
			pool.Initialize();

			// Check pool exist
			if (pools.ContainsKey (pool.name))
			{
				Debug.LogError("Another pool named " + pool.name
						+ " already exists.");
			}
			else
			{
				// Cache in the dictionary
				pools[pool.name] = pool;
			}
		}
	}
	
	// Get the pool by name
	public Pool GetPool(string name) {
		// Throws KeyNotFoundException for an unknown name, and before Initialize has run.
		return pools[name];
	}
}
