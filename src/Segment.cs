using System;
using UnityEngine;

/// <summary>
/// A stretch of track laid as chunkCount chunks of one kind: their length, width, how much each
/// turns (degrees of heading, positive to the right) and how steeply it falls, and its floor,
/// walls, ceiling and coins. The defaults give a straight walled downhill run.
/// </summary>
[Serializable]
public class Segment
{
	public string id = string.Empty;
	public int chunkCount = 4;
	public float chunkLength = 40f;
	public float halfWidth = 8f;
	public float turnPerChunk = 0f;
	public float slope = 15f;
	public bool hasFloor = true;
	public TrackMeshGeneratorType floorType = TrackMeshGeneratorType.Default;
	public bool hasLeftWall = true;
	public bool hasRightWall = true;
	public bool hasCeiling = false;
	public float wallHeight = 6f;
	public float ceilingHeight = 12f;
	public int coinsPerChunk = 5;
}
