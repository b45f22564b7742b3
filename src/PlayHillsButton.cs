/*
 * Selects Frozen Lane on Easy inside the enabled check, which always returns true.
 */
using UnityEngine;

public class PlayHillsButton : GUI3DButtonActivateTransitions
{
    protected override bool CheckIfEnabled()
    {
        LevelStartPreferences.SelectLocation(LocationType.FrozenLane, DifficultyType.Easy);
        return true;
    }
}
