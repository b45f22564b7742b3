/// <summary>
/// Shop item ids used by the game code; Magnet matches ItemIDType.Magnet and the characters'
/// magnet skill (skill1_id 106).
/// </summary>
public class ItemID
{
	public const int Magnet = 106;
}
