/// <summary>
/// Holds a net count change for one item id, kept by GameData.
/// </summary>
public class ConsumableAction
{
	public int Id;
	
	public int Count;
	
	public int LastCount;
	
	public ConsumableAction(int id, int count)
	{
		this.Id = id;
		this.Count = count;
	}
}
