/// <summary>
/// Three values; none is zero and therefore the default value.
/// </summary>
public enum AddNumType
{
    none,
    addCoin,
    addScore
}
