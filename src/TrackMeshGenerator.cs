/// <summary>
/// The floor of a chunk: its kind and whether there is one (a gap has none). The engine draws
/// nothing, so no mesh is built.
/// </summary>
public class TrackMeshGenerator
{
	public TrackMeshGeneratorType type;
	public bool hasFloor = true;
}
