/// <summary>
/// Challenge states; the zero default is Invalid.
/// </summary>
public enum GameCenterChallengeState
{
	Invalid,
	Pending,
	Completed,
	Declined
};
