// Stand-in for the Prime31 Play Game Services plugin's GPGAchievementMetadata (plain, see README): an achievement's values.
public class GPGAchievementMetadata
{
	public string achievementId { get; }
	public double progress { get; }
}
