/// <summary>
/// Due while the player holds no more than amount of a consumable shop item and an active mission
/// still to do needs it: a mission of one of the types, or one that needs the vehicle.
/// </summary>
public class ShopItemAmountMissionEvaluator : IncentiveEvaluator
{
	private int itemId;
	private int amount;
	private MissionDateType dateType;
	private MissionType[] types;
	private VehicleType vehicle;

	public ShopItemAmountMissionEvaluator(int itemId, int amount, MissionDateType dateType, MissionType[] types, VehicleType vehicle)
	{
		this.itemId = itemId;
		this.amount = amount;
		this.dateType = dateType;
		this.types = types;
		this.vehicle = vehicle;
	}

	public override bool Evaluate()
	{
		return GameDataBase<GameData>.Instance.GetItemCount(itemId) <= amount && MissionsManager.IsAvailable() &&
			MissionsManager.Instance.HasActiveMission(dateType, types, vehicle);
	}
}
