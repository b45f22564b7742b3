// Stand-in for the Prime31 Play Game Services plugin's GPGLeaderboardTimeScope (plain, see README).
public enum GPGLeaderboardTimeScope
{
	AllTime
}
