/*
 * Callback shape for deleting all cheats: a success flag and a message.
 */
using UnityEngine;

public delegate void BackendDeleteAllCheatsRes(bool res,string resStr);
