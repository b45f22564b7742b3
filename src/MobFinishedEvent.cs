/// <summary>
/// Event with no data, named by the fixed EVENT_ID.
/// </summary>
public class MobFinishedEvent : GameEvent
{
    public new const string EVENT_ID = "mobfinished";

    public MobFinishedEvent() : base(EVENT_ID)
	{		
	}
}
