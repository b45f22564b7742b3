/// <summary>
/// Exchange kinds, implicitly numbered Coin 0, Star 1, Sdk 2.
/// </summary>
public enum ExchangeType{
	Coin,
	Star,
	Sdk,
}
