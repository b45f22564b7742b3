/*
 * Declares a MonoBehaviour with no members, so attaching it does nothing.
 */
using UnityEngine;

public class ShowDebug : MonoBehaviour {
}
