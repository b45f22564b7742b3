using System.Collections.Generic;
using Xunit;

public class RulesTests : Scene
{
	[Fact]
	public void AMissionEventDispatchedDuringAnotherKeepsTheOuterEventIntact()
	{
		List<string> seen = new List<string>();
		OnGameEvent handler = null;
		handler = (sender, e) =>
		{
			MissionEvent missionEvent = (MissionEvent)e;
			if (missionEvent.amount == 1)
			{
				MissionEventFactory.DispatchMissionEvent(MissionEvent.ACTION_JUMP, 2);
			}
			seen.Add(missionEvent.Name + ":" + missionEvent.amount);
		};
		GameEventDispatcher.AddListener(MissionEvent.ACTION_JUMP, handler);
		MissionEventFactory.DispatchMissionEvent(MissionEvent.ACTION_JUMP, 1);
		GameEventDispatcher.RemoveListener(MissionEvent.ACTION_JUMP, handler);
		Assert.Equal(new[] { "actionjump:2", "actionjump:1" }, seen);
	}
}
