/// <summary>
/// Run statistics numbered from 0; None is last, so (int)None is 10, the count of real stats.
/// </summary>
public enum DataIds
{
    GetScore,
    GetCoins,
    GetFood,
    TotalRaceTime,
    HitPenguins,
    HitEskimos,
    SprintingTime,
    SnowballTime,
    OnAirTime,
    SnowMobileTime,
	None //maximo numero
}
