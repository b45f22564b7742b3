/// <summary>
/// Which active missions a mission incentive looks at, by date; only ANY (every active mission)
/// is used.
/// </summary>
public enum MissionDateType
{
	ANY,
}
