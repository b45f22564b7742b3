/// <summary>
/// Reward icons; none is 3, not 0, so the default value is soft.
/// </summary>
public enum RewardIconType : int {
	soft,
	shield,
	fallsave,
	none,
}
