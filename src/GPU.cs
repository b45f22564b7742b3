/// <summary>
/// GPU identifiers: NONE 0, TEGRA4 1.
/// </summary>
public enum GPU
{
	NONE,
	TEGRA4
}
