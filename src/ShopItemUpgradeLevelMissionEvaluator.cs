/// <summary>
/// Due while a shop item is at the given upgrade level (0: not bought) and an active mission still
/// to do needs it: a mission of one of the types, or one that needs the vehicle.
/// </summary>
public class ShopItemUpgradeLevelMissionEvaluator : IncentiveEvaluator
{
	private int itemId;
	private int level;
	private MissionDateType dateType;
	private MissionType[] types;
	private VehicleType vehicle;

	public ShopItemUpgradeLevelMissionEvaluator(int itemId, int level, MissionDateType dateType, MissionType[] types, VehicleType vehicle)
	{
		this.itemId = itemId;
		this.level = level;
		this.dateType = dateType;
		this.types = types;
		this.vehicle = vehicle;
	}

	public override bool Evaluate()
	{
		return GameDataBase<GameData>.Instance.GetItemUpgrades(itemId) == level && MissionsManager.IsAvailable() &&
			MissionsManager.Instance.HasActiveMission(dateType, types, vehicle);
	}
}
