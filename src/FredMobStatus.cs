/// <summary>
/// A mob's status as the server reports it: the progress counted so far towards the objective.
/// </summary>
public class FredMobStatus
{
	public int QualifCurrent;
}
