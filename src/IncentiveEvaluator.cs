/// <summary>
/// The condition of an incentive: Evaluate tells whether its popup is due now.
/// </summary>
public abstract class IncentiveEvaluator
{
	public abstract bool Evaluate();
}
