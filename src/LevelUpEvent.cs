/*
 * Event named NAME that reports a level number passed to its constructor.
 */
using UnityEngine;

public class LevelUpEvent : GameEvent {
	public const string NAME = "LevelUpEvent";

	public LevelUpEvent( int level ) : base(NAME){
		Level = level;
	}

	public int Level;
}
