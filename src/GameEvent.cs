/// <summary>
/// Base of the events sent through GameEventDispatcher; listeners are found by Name.
/// </summary>
public class GameEvent
{
	protected string name;

	public GameEvent()
	{
	}

	public GameEvent(string name)
	{
		this.name = name;
	}

	public string Name
	{
		get { return name; }
		set { name = value; }
	}
}
