/// <summary>
/// Event with no data whose name is set to NAME on construction.
/// </summary>
public class PlayerDeadEvent : GameEvent
{
    public const string NAME = "PlayerDead";
    public PlayerDeadEvent()
    {
		name = NAME;
    }
}
