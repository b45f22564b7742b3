/// <summary>
/// Floor geometry types.
/// </summary>
public enum TrackMeshGeneratorType
{
	Default = 0,
	Water,
}
