/*
 * An empty component, useful only as a marker on objects.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {
}
