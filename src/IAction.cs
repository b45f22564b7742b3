/// <summary>
/// One action of the avatar's state machine, as handed to the listeners of AvatarChangeState.
/// </summary>
public interface IAction
{
}
