/*
 * Declares OnGameEvent, a handler taking a sender object and a GameEvent.
 */
using UnityEngine;

public delegate void OnGameEvent (object sender, GameEvent e);
