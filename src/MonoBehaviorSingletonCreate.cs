using UnityEngine;

/// <summary>
/// Singleton that makes itself when first asked for: if no component of type T is in the scene,
/// Instance creates a GameObject named after T and adds one. Awake registers it and calls
/// Initialize; OnDestroy calls Destroy. Dispose destroys it so the next Instance builds a new one.
/// </summary>
public class MonoBehaviorSingletonCreate<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Whether an instance exists now; never creates one.
	/// </summary>
	public static bool IsAvailable()
	{
		if (instance == null)
		{
			instance = (T)FindObjectOfType(typeof(T));
		}
		return instance != null;
	}

	/// <summary>
	/// Destroys the current instance (with its GameObject) and forgets it at once.
	/// </summary>
	public static void Dispose()
	{
		if (instance != null)
		{
			Destroy(instance.gameObject);
			instance = null;
		}
	}

	protected void Awake()
	{
		instance = this as T;
		Initialize();
	}

	protected void OnDestroy()
	{
		Destroy();
		if (instance == this)
		{
			instance = null;
		}
	}

	protected virtual void Initialize()
	{
	}

	protected virtual void Destroy()
	{
	}
}
