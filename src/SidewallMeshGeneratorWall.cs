/// <summary>
/// Sides made of walls sideWallHeight high.
/// </summary>
public class SidewallMeshGeneratorWall : SidewallMeshGenerator
{
	public float sideWallHeight;

	public SidewallMeshGeneratorWall()
	{
		type = SidewallMeshGeneratorType.Wall;
	}
}
