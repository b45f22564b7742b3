/// <summary>
/// Sidewall generator kinds: None 0, then Wall, Cave, Empty and Hill as 1–4.
/// </summary>
public enum SidewallMeshGeneratorType
{
    None = 0,
    Wall,
    Cave,
    Empty,
    Hill,
};
