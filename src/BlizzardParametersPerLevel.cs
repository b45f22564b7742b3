using System;

/// <summary>
/// How close the fog comes in during a blizzard of one level.
/// </summary>
[Serializable]
public class BlizzardParametersPerLevel
{
	public float nearDistance = 10f;
	public float farDistance = 120f;
}
