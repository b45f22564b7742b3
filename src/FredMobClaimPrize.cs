/// <summary>
/// The server's answer to a mob prize claim (FredMobClaimPrizeRes). Nothing in the game reads a
/// field of it; the res flag of the callback tells the outcome.
/// </summary>
public class FredMobClaimPrize
{
}
