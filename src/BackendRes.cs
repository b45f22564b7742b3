/*
 * General result callback carrying a success flag and a data string.
 */
using UnityEngine;

public delegate void BackendRes(bool res,string data);
