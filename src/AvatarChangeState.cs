/// <summary>
/// Game event carrying the avatar's current IAction; it is named NAME when constructed.
/// </summary>
public class AvatarChangeState : GameEvent 
{
	public const string NAME = "AvatarChangeState";

    public AvatarChangeState()
    {
		name = NAME;
    }

	public IAction CurrentState;
}
