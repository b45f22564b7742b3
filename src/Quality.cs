/// <summary>
/// Quality tiers spaced by ten, from 10 to 40, so numeric comparison orders them.
/// </summary>
public enum Quality
{
	LOW = 10, STANDARD = 20, HIGH = 30, ULTRA = 40
};
