/// <summary>
/// Difficulties 0–3 in ascending order; Rest stands apart at 90.
/// </summary>
public enum DifficultyType
{
	Easy,
	Normal,
	Hard,
	Nightmare,

	Rest=90,
}
