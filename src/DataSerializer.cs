/// <summary>
/// What an IDataSerializable writes itself to. No type in the game implements IDataSerializable,
/// so nothing more is needed of it here.
/// </summary>
public class DataSerializer
{
}
