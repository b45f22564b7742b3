/// <summary>
/// The sides of a chunk: its kind and which walls and ceiling it has. The engine draws nothing,
/// so no mesh is built.
/// </summary>
public class SidewallMeshGenerator
{
	public SidewallMeshGeneratorType type;
	public bool hasLeftWall;
	public bool hasRightWall;
	public bool hasCeiling;
}
