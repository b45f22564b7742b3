/// <summary>
/// Sent by a page slider when its current page changes.
/// </summary>
public class GUI3DOnPageChange
{
}
