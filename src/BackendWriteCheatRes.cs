/*
 * Callback for writing a cheat: a success flag and a message.
 */
using UnityEngine;

public delegate void BackendWriteCheatRes(bool res,string resStr);
