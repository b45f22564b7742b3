/// <summary>
/// One leaderboard kind in the backend's leaderboard type list (GarvaRoLeaderboardTypeListRes).
/// The game reads none of its fields.
/// </summary>
public class LeaderboardType
{
}
