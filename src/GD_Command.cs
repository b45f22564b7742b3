/// <summary>
/// One step of the saved-game pipeline, run on a game data object: Execute runs OnExecute with it.
/// Each step hands its result to its success callback or a message to its error callback.
/// </summary>
public abstract class GD_Command<T>
{
	private T gd;

	public GD_Command(T gd)
	{
		this.gd = gd;
	}

	public void Execute()
	{
		this.OnExecute(this.gd);
	}

	protected abstract void OnExecute(T gd);
}
