/// <summary>
/// Holds an XP amount and a last XP value as integers.
/// </summary>
public class XPAction
{
	public int XP;
	
	public int LastXP;
	
	public XPAction(int xp)
	{
		this.XP = xp;
	}
}
