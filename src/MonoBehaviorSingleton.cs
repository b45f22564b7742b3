using UnityEngine;

/// <summary>
/// Base of the scene managers: the one live component of type T in the scene. It registers itself
/// in Awake, calls Initialize there and Destroy from OnDestroy; subclasses override those two and
/// do not declare Awake or OnDestroy themselves.
/// </summary>
public class MonoBehaviorSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T instance;
	private static bool initialized;

	/// <summary>
	/// The registered component, or the first one found in the scene; null when there is none.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}

	public static bool IsAvailable()
	{
		return Instance != null;
	}

	/// <summary>
	/// True once the instance has run its Initialize, until it is destroyed.
	/// </summary>
	public static bool IsInitialized()
	{
		return initialized;
	}

	protected void Awake()
	{
		instance = this as T;
		Initialize();
		initialized = true;
	}

	protected void OnDestroy()
	{
		Destroy();
		if (instance == this)
		{
			instance = null;
			initialized = false;
		}
	}

	protected virtual void Initialize()
	{
	}

	protected virtual void Destroy()
	{
	}
}
