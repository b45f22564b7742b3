/// <summary>
/// Extra sidewall generator choice: None 0 or BigCave 1.
/// </summary>
public enum ExtraSidewallMeshGeneratorType
    {
        None,
        BigCave
    };
