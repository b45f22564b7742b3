/// <summary>
/// One achievement as the achievements backend loads it (SolnoLioLoadAchievementsResult). The
/// game reads none of its fields.
/// </summary>
public class GameAchievement
{
}
