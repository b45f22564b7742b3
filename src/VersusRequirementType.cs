/// <summary>
/// What a versus stage asks of the player before it can be raced (VersusRequirementsData.value
/// gives the amount): nothing, a player level, or a shop item (value = the item id) bought.
/// </summary>
public enum VersusRequirementType
{
	None,
	PlayerLevel,
	Item
}
