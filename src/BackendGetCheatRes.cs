/*
 * Callback for fetching one cheat: flag, message, item id, count, cheat id.
 */
using UnityEngine;
public delegate void BackendGetCheatRes(bool res,string resStr,int itemId,int itemCount,long cheatId);
