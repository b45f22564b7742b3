/*
 * Callback carrying a success flag and a TimeSpan value.
 */
using UnityEngine;


public delegate void GarvaRoGetTimeLeftToResetRes(bool res, System.TimeSpan ts);
