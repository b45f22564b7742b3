using UnityEngine;

/// <summary>
/// Singleton that makes itself when first asked for: if no component of type T is in the scene,
/// Instance creates a GameObject named after T and adds one. Otherwise as MonoBehaviorSingleton<T>.
/// Dispose destroys it so the next Instance builds a new one.
/// </summary>
public class MonoBehaviorSingletonCreate<T> : MonoBehaviorSingleton<T> where T : MonoBehaviour
{
	public static new T Instance
	{
		get
		{
			if (MonoBehaviorSingleton<T>.Instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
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
}
