/*
 * Event carrying a points value under a name such as SCORE_POINTS.
 */
using UnityEngine;

public class MissionPointsEvent : GameEvent
{
	public const string SCORE_POINTS = "scorepoints";
	
	public int points;
	
	public MissionPointsEvent(string name, int points) : base (name)
	{
		this.points = points;
	}
}
