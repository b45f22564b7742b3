/// <summary>
/// Holds a running cash change that GameData adds to and resets.
/// </summary>
public class CashAction
{
	public int Cash;
	
	public CashAction(int cash)
	{
		this.Cash = cash;
	}
}
