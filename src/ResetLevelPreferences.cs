/*
 * On Awake, clears the dirty flag and any mob or versus choice held in LevelStartPreferences.
 */
using UnityEngine;

public class ResetLevelPreferences : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        LevelStartPreferences.ResetDirty();
        LevelStartPreferences.ClearMob();
        LevelStartPreferences.ClearVersus();
    }
}
