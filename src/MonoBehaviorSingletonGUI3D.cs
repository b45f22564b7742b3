using UnityEngine;

/// <summary>
/// Singleton base of the GUI3D screens and widgets. Same lifetime as MonoBehaviorSingleton<T>:
/// registered in Awake and kept while its panel is hidden (SetActive false), so Instance still
/// reaches a hidden panel to Show it.
/// </summary>
public class MonoBehaviorSingletonGUI3D<T> : MonoBehaviorSingleton<T> where T : MonoBehaviour
{
}
