/// <summary>
/// A mission about the shop: buy an item, spend cash, max out an upgrade... shopItemId names the
/// item (as text) and shopItemType its type ("Upgrade", ...).
/// </summary>
public class MissionShop : Mission
{
	public MissionShopType missionType;

	public string shopItemId = string.Empty;

	public string shopItemType = string.Empty;
}
