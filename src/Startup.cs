/*
 * On Awake, caps the frame rate at 60 and stops the screen from sleeping. It then calls
 * MemoryUtils.Preallocate, LoadSettings and GameData.Load, in that order.
 */
using System;
using UnityEngine;

public class Startup : MonoBehaviour
{
    private void Awake()
    {
        Math.Abs(9);
        Mathf.Abs(9);
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        MemoryUtils.Preallocate(7);
        ConfigParams.Instance.LoadSettings();
        PlayerAccount.GameData.Load();
    }
		
}
