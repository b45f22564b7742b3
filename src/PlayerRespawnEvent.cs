/// <summary>
/// Event with no data, named NAME when constructed.
/// </summary>
public class PlayerRespawnEvent : GameEvent
{
    public const string NAME = "PlayerRespawn";
    public PlayerRespawnEvent()
    {
		name = NAME;
    }
}
