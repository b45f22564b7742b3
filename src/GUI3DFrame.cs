/// <summary>
/// A framing image (borders, backgrounds, stamps): an interface image shown and skinned like any
/// other.
/// </summary>
public class GUI3DFrame : GUI3DObject
{
}
