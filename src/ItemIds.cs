/// <summary>
/// Track item ids. ITEM_IDS_POINTS are the fruits a points pickup can be; the bonus display knows
/// them by these ids.
/// </summary>
public class ItemIds
{
	public static readonly string[] ITEM_IDS_POINTS = { "banana", "pineapple", "strawberry" };
}
