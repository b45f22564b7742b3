/*
 * Callback for listing cheats: a success flag, a message and an array.
 */
using UnityEngine;

public delegate void BackendListCheatsRes(bool res,string resStr,string[] cheats);
