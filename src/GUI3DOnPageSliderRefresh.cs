/// <summary>
/// Sent by a page slider when it has been rebuilt.
/// </summary>
public class GUI3DOnPageSliderRefresh
{
}
