/*
 * Selects Icy Caves on Easy inside the enabled check, which always returns true.
 */
using UnityEngine;

public class PlayCavesButton : GUI3DButtonActivateTransitions
{
    protected override bool CheckIfEnabled()
    {
        LevelStartPreferences.SelectLocation(LocationType.IcyCaves, DifficultyType.Easy);
        return true;
    }
}
