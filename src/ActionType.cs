/// <summary>
/// Seven action kinds, valued zero to six, with none as the default.
/// </summary>
public enum ActionType
{
    none,
    jump,
    brake,
    addspeed,
    rightbutton,
    leftbutton,
    controlbutton
}
