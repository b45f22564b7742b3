/*
 * Checks two rules without loading any scene: how a mission event dispatched inside another is
 * delivered, and which AvatarFlags counters each kind of Reset clears.
 */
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
				// The event of amount 1 dispatches a nested jump event of amount 2 before
				// recording itself, so the nested event is recorded first.
				MissionEventFactory.DispatchMissionEvent(MissionEvent.ACTION_JUMP, 2);
			}
			seen.Add(missionEvent.Name + ":" + missionEvent.amount);
		};
		GameEventDispatcher.AddListener(MissionEvent.ACTION_JUMP, handler);
		MissionEventFactory.DispatchMissionEvent(MissionEvent.ACTION_JUMP, 1);
		GameEventDispatcher.RemoveListener(MissionEvent.ACTION_JUMP, handler);
		// The outer event must still read amount 1 after the nested dispatch, so the nested event
		// did not overwrite the object held by the outer handler.
		Assert.Equal(new[] { "actionjump:2", "actionjump:1" }, seen);
	}

	[Fact]
	public void AvatarFlagsClearRunTotalsOnlyForANewGameAndLifeCountersOnlyForANewLife()
	{
		AvatarFlags flags = new UnityEngine.GameObject("Player").AddComponent<AvatarFlags>();
		flags.NearMissSlalom = 3;
		flags.collectedCoinsLife = 5;
		flags.collectedMysteryBoxes = 2;
		// With (false, true), the life coin count and the box count go to 0, while NearMissSlalom
		// is kept.
		flags.Reset(false, true);
		Assert.Equal(3, flags.NearMissSlalom);
		Assert.Equal(0, flags.collectedCoinsLife);
		Assert.Equal(0, flags.collectedMysteryBoxes);

		flags.collectedCoinsLife = 5;
		// With (true, false) the order is reversed: NearMissSlalom is cleared and the life coin
		// count is kept.
		flags.Reset(true, false);
		Assert.Equal(0, flags.NearMissSlalom);
		Assert.Equal(5, flags.collectedCoinsLife);
	}
}
