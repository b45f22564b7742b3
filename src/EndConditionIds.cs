/// <summary>
/// End conditions: Times 0, Length 1, None 2, Time 3, so None is not last.
/// </summary>
public enum EndConditionIdS{
	Times = 0, 
	Length, 
	None,
	Time,
}
