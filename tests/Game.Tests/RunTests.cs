/*
 * Plays runs in the InGame scene from StartRun, which takes weather and luck out so that results
 * do not depend on chance. Tests feed keys for set times through Key and place items through
 * Touch, then check the avatar's state, flags, speed, sounds and mission counters. Touch puts one
 * item 10 m ahead on the track and returns the score gained over the following second. Keys map to
 * actions the asserts name: X jumps, Z brakes, the arrows steer, and F1, F2 and F4 give the
 * snowmobile, the bird and the snowball.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of a run, played in the InGame scene as the start builds it.
/// </summary>
public class RunTests : Scene
{
	/// <summary>
	/// A run past its introduction, with no weather and no luck, which would come at random.
	/// </summary>
	private static PlayerAvatar StartRun()
	{
		Load("InGame");
		// A length of 0 seconds still holds Space for one frame, the minimum, which skips the
		// introduction.
		Key(KeyCode.Space, 0f);
		WeatherManager.Instance.Reset();
		WeatherManager.Instance.enabled = false;
		CharHelper.GetAvatar().attributes.Luck = 0f;
		Host.Run(60);
		return CharHelper.GetAvatar();
	}

	private static void Key(KeyCode key, float seconds)
	{
		Host.SetKey(key, true);
		// Seconds become frames at 60 a second, with at least one frame: 0.5 s holds the key for
		// 30 frames and 0 s for one frame.
		Host.Run(Mathf.Max(1, (int)(seconds * 60f)));
		Host.SetKey(key, false);
		// One frame after the release lets the key-up register before the caller goes on.
		Host.Step();
	}

	/// <summary>
	/// Queues an item on the track 10 m ahead of the avatar, side metres off the centre line where
	/// it passes, and runs a second; answers the points it gave.
	/// </summary>
	private static int Touch(PlayerAvatar player, string itemId, ItemType itemType, float side = 0f)
	{
		int score = player.flags.score;
		TrackChunkHitInfo below = player.physics.lastChunkBelowHitInfo;
		// The placement starts from the chunk and waypoint last seen under the avatar.
		// GetChunkAheadInfo walks 10 m further along the path, GetTrackPosition(side) moves across
		// the track, and adding the hit normal lifts the item off the surface.
		TrackChunkHitInfo ahead = TrackManager.Instance.CurrentPath.GetChunkAheadInfo(below.chunk, below.waypoint.trackDistanceAbsolute, 10f);
		TrackManager.Instance.CurrentPath.GetChunkBehavior(ahead.chunk).QueueItem(itemId, itemType, ahead.waypoint.GetTrackPosition(side) + ahead.hitNormal);
		Host.Run(60);
		// The difference also includes any other points earned in that second, which is why
		// callers compare with at least a value.
		return player.flags.score - score;
	}

	[Fact]
	public void TheWallsKeepASteeredAvatarOnTheTrack()
	{
		PlayerAvatar player = StartRun();
		Key(KeyCode.LeftArrow, 3f);
		TrackChunkHitInfo below = player.physics.lastChunkBelowHitInfo;
		// After three seconds of steering left, the wall must keep the sideways distance from the
		// path within half the track's width.
		Assert.True(Mathf.Abs(below.pathTangetDistance) < below.waypoint.halfWidth);
		Assert.True(player.Alive);
		// held by the wall, it still finds skullies
		int coins = player.flags.collectedCoins;
		// SetKey is used here instead of Key, so the steering stays held against the wall for
		// three more seconds.
		Host.SetKey(KeyCode.LeftArrow, true);
		Host.Run(180);
		Assert.True(player.flags.collectedCoins > coins);
	}

	[Fact]
	public void AJumpKeepsTheForwardSpeed()
	{
		PlayerAvatar player = StartRun();
		float speed = player.physics.GetSpeedForward();
		Key(KeyCode.X, 0f);
		Host.Run(18);
		Assert.Equal(ActionCode.JUMPING, player.avatarStateMachine.GetCurrentState());
		// X is held for one frame and 18 more frames are run, so the avatar is mid-jump. Its
		// forward speed may drop by less than 1.
		Assert.True(player.physics.GetSpeedForward() > speed - 1f);
	}

	[Fact]
	public void TheReaperStartsAgainBehindARespawnedPlayer()
	{
		PlayerAvatar player = StartRun();
		// braking is slower than the reaper
		Key(KeyCode.Z, 9f);
		Assert.Equal(AvatarDeathType.KilledByReaper, player.flags.deathType);
		// 300 frames, five seconds, are enough for the respawn after the reaper's kill.
		Host.Run(300);
		Assert.True(player.Alive);
	}

	[Fact]
	public void ADeathWhileRespawningRespawnsAsTheHudWasTold()
	{
		PlayerAvatar player = StartRun();
		Key(KeyCode.X, 0f);
		Host.Run(60);
		Key(KeyCode.F1, 0f);
		Host.Run(30);
		// A jump, then F1's snowmobile. This Kill starts a respawn that is still under way 130
		// frames later.
		player.Kill(AvatarDeathType.Cut, 0);
		Host.Run(130);
		Assert.Equal(ActionCode.RESPAWNING, player.avatarStateMachine.GetCurrentState());
		// The lost life keeps the run's daily-mission counts (the vehicle taken); the run's totals
		// (its score, skullies, the jump's air time, a trap-free run) wait for its end, so they are
		// banked once.
		Assert.Equal(1, MissionAchieveManager.GrabVehiclesAll);
		Assert.Equal(0, MissionAchieveManager.CJGetScoresAll);
		Assert.Equal(0, MissionAchieveManager.CJGetCoinssAll);
		Assert.Equal(0f, MissionAchieveManager.collectedAirTime);
		Assert.Equal(0, MissionAchieveManager.WithoutAccidents);
		// This Kill comes during the respawn. The game must still end on the Hud with the avatar
		// alive.
		player.Kill(AvatarDeathType.Cut, 0);
		Host.Run(200);
		Assert.Equal("Hud", State);
		Assert.True(player.Alive);
	}

	[Fact]
	public void AFallKeepsTheLastTrackContactThatPaysTheExperience()
	{
		PlayerAvatar player = StartRun();
		// Moving the avatar 40 m to its right puts it off the track. After the fall, the last
		// track contact kept must still carry a distance above zero.
		player.trans.position += player.trans.right * 40f;
		Host.Run(120);
		Assert.Equal(AvatarDeathType.FallIntoAbyss, player.flags.deathType);
		Assert.True(player.physics.lastChunkBelowHitInfo.pathDistanceAbsolute > 0f);
	}

	[Fact]
	public void PickupsGiveTheirPointsAndCounts()
	{
		PlayerAvatar player = StartRun();
		// At least 1000 points are expected, because other points from the same second may add to
		// the fruit's.
		Assert.True(Touch(player, "banana", ItemType.Fruit) >= 1000);
		Assert.Equal(1, player.flags.GetFruitsAll);
		Touch(player, "warp", ItemType.Warp);
		Assert.Equal(ActionCode.WARP, player.avatarStateMachine.GetCurrentState());
		// A warp reaches its speed at once.
		Assert.Equal(60f, player.physics.GetSpeedForward(), 1f);
	}

	[Fact]
	public void AFruitAndASnowmobileRideRaiseTheirStarMissions()
	{
		PlayerAvatar player = StartRun();
		int fruits = MissionMonthDayManager.Fruit_Count;
		float ride = MissionMonthDayManager.Car_Time;
		Touch(player, "banana", ItemType.Fruit);
		Key(KeyCode.F1, 0f);
		Host.Run(60);
		// The fruit count is read from the stored PlayerPrefs value, so the counter must be saved
		// as well as raised. One second on F1's snowmobile must add more than half a second of
		// Car_Time.
		Assert.Equal(fruits + 1, PlayerPrefs.GetInt("Fruit_Count"));
		Assert.True(MissionMonthDayManager.Car_Time > ride + 0.5f);
	}

	[Fact]
	public void ATrapTouchedCountsAsTriggered()
	{
		PlayerAvatar player = StartRun();
		Touch(player, "spikes", ItemType.Trap);
		// The run's trap count and the all-time trap count are both expected to start from zero in
		// each test's fresh world.
		Assert.Equal(1, player.flags.TriggerTraps);
		Assert.Equal(1, player.flags.TriggerTrapsAll);
	}

	[Fact]
	public void TheSnowballSmashesAMeteorRock()
	{
		PlayerAvatar player = StartRun();
		// With F4's snowball taken first, the meteor that would kill a sliding avatar is smashed
		// instead.
		Key(KeyCode.F4, 0f);
		Touch(player, "meteor", ItemType.Trap);
		Assert.True(player.Alive);
		Assert.Equal(1, player.flags.DestroyTrapsOnSnowball);
	}

	[Fact]
	public void ARespawnDoesNotLandOnAMeteorRock()
	{
		PlayerAvatar player = StartRun();
		Touch(player, "meteor", ItemType.Trap);
		Assert.Equal(AvatarDeathType.BluntImpact, player.flags.deathType);
		TrackChunkHitInfo stood = player.physics.lastFloorHitInfo;
		// The first meteor kills with BluntImpact. A second meteor is placed on the spot the
		// avatar last stood on, and no PlayerDead event may follow during the five seconds after.
		TrackManager.Instance.CurrentPath.GetChunkBehavior(stood.chunk).QueueItem("meteor", ItemType.Trap, stood.waypoint.position + stood.hitNormal);
		int deaths = 0;
		OnGameEvent count = (sender, e) => deaths++;
		GameEventDispatcher.AddListener("PlayerDead", count);
		Host.Run(300);
		GameEventDispatcher.RemoveListener("PlayerDead", count);
		Assert.Equal(0, deaths);
	}

	[Fact]
	public void ARockPassedCloseIsANearMiss()
	{
		PlayerAvatar player = StartRun();
		int risks = MissionMonthDayManager.Risk_Count;
		// A meteor 2.5 m to the side is passed, not hit. The score must rise by at least the
		// near-miss value, and adrenaline and Risk_Count must rise as well.
		Assert.True(Touch(player, "meteor", ItemType.Trap, 2.5f) >= player.score.NearMissValue);
		Assert.Equal(1, player.flags.NearMissSlalom);
		Assert.True(player.flags.adrenaline > 0f);
		Assert.Equal(risks + 1, MissionMonthDayManager.Risk_Count);
		// beyond 4 m a trap is no near miss
		Touch(player, "meteor", ItemType.Trap, 5f);
		Assert.Equal(1, player.flags.NearMissSlalom);
	}

	[Fact]
	public void APenguinTouchedIsKnockedDownAndScored()
	{
		PlayerAvatar player = StartRun();
		Assert.True(Touch(player, "penguin", ItemType.Breakable) >= player.score.KillPenguinValue);
		Assert.Equal(1, player.flags.collectedPenguins);
		int eskimos = MissionMonthDayManager.Leopard_Time;
		Touch(player, "eskimo", ItemType.Breakable);
		// Knocking down an eskimo raises Leopard_Time by one.
		Assert.Equal(eskimos + 1, MissionMonthDayManager.Leopard_Time);
	}

	[Fact]
	public void APenguinPassedIsReportedBehind()
	{
		PlayerAvatar player = StartRun();
		int behind = 0;
		OnGameEvent count = (sender, e) => behind++;
		GameEventDispatcher.AddListener(NpcBehidEvent.EVENT_ID, count);
		// Placed 5 m aside, the penguin is passed rather than hit. That fires one NpcBehidEvent
		// and collects no penguin.
		Touch(player, "penguin", ItemType.Breakable, 5f);
		GameEventDispatcher.RemoveListener(NpcBehidEvent.EVENT_ID, count);
		Assert.Equal(1, behind);
		Assert.Equal(0, player.flags.collectedPenguins);
	}

	[Fact]
	public void ALightningStrikeOnTheAvatarElectrocutesIt()
	{
		PlayerAvatar player = StartRun();
		GameObject strike = LightningPool.Instance.GetLightning(5f, 5f);
		// A pooled lightning object is set 10 m ahead along the avatar's forward direction, and
		// the next second carries the avatar into it.
		strike.transform.position = player.trans.position + player.trans.forward * 10f;
		Host.Run(60);
		Assert.Equal(AvatarDeathType.Electrocuted, player.flags.deathType);
	}

	[Fact]
	public void TheBirdFliesForwardUntilItsFuelIsOut()
	{
		PlayerAvatar player = StartRun();
		Key(KeyCode.F2, 0f);
		Host.Run(60);
		Assert.Equal(ActionCode.USING_BIRD, player.avatarStateMachine.GetCurrentState());
		// Within a second of F2, the state is USING_BIRD and forward speed is above 20.
		Assert.True(player.physics.GetSpeedForward() > 20f);
		// After 15 more seconds the vehicle must be gone and the avatar still alive.
		Host.Run(900);
		Assert.Null(player.ActiveVehicle);
		Assert.True(player.Alive);
	}

	[Fact]
	public void TheSnowballIsTheSprint()
	{
		PlayerAvatar player = StartRun();
		float snowball = MissionMonthDayManager.Snowball_Time;
		float sprint = MissionMonthDayManager.Sprint_Time;
		Key(KeyCode.F4, 0f);
		Host.Run(180);
		Assert.True(MissionMonthDayManager.Snowball_Time > snowball + 2f);
		// Snowball_Time and Sprint_Time both rise over the three seconds, so time on the snowball
		// also counts as sprint time.
		Assert.True(MissionMonthDayManager.Sprint_Time > sprint + 2f);
		Assert.Equal(ActionCode.SPRINTING, player.avatarStateMachine.GetCurrentState());
		Assert.True(player.flags.sprintingDistance > 0f);
		// faster than sliding, and timed for the race goals
		Assert.True(player.physics.GetSpeedForward() > player.physics.maxSpeed + 5f);
		Assert.True(player.flags.collectedSprintingTime > 2f);
		// the Hud's boost, bought with skullies, can be bought again once its cooldown is over
		PlayerPrefs.SetString("ShowedChongciText", "Showed");
		GameDataBase<GameData>.Instance.PlayerSoftCash = 50;
		Tap("spurt");
		// With the hint marked as shown and 50 skullies held, the two taps are 21 seconds apart,
		// enough for the cooldown. The cash must end at 0.
		Host.Run(21 * 60);
		Tap("spurt");
		Assert.Equal(0, GameDataBase<GameData>.Instance.PlayerSoftCash);
	}

	[Fact]
	public void TheMagnetPullsSkulliesThroughTheSphereCheck()
	{
		PlayerAvatar player = StartRun();
		// Without the broadcaster's touch, only the magnet collects.
		player.collisionBroadcaster.enabled = false;
		int skullies = player.flags.collectedCoins;
		Host.Run(120);
		Assert.True(player.flags.collectedCoins > skullies);
	}

	[Fact]
	public void ThePowerUpOfTheSkillIsCopiedAndTaken()
	{
		PlayerAvatar player = StartRun();
		// The power-up is spawned at the avatar's own position and must be taken within 10 frames.
		// An id of 1 is expected to give the jetpack.
		PowerUpManager.Instance.AddPowerUpForAvatar(1, player.trans.position, Quaternion.identity);
		Host.Run(10);
		Assert.Equal(VehicleType.Jetpack, player.ActiveVehicleType);
	}

	[Fact]
	public void EachVehiclePlaysItsLoopWhileRidden()
	{
		PlayerAvatar player = StartRun();
		Key(KeyCode.F1, 0f);
		Host.Run(30);
		Assert.True(SoundManager.Instance.IsPlaying(SndIdInGame.SND_VEHICLE_SNOWMOBILE_LOOP));
		Key(KeyCode.F4, 0f);
		Host.Run(30);
		// Taking the snowball must stop the snowmobile loop and start both the roll sound and the
		// sprint sound.
		Assert.False(SoundManager.Instance.IsPlaying(SndIdInGame.SND_VEHICLE_SNOWMOBILE_LOOP));
		Assert.True(SoundManager.Instance.IsPlaying(SndIdInGame.SND_VEHICLE_SNOWBALL_ROLL));
		Assert.True(SoundManager.Instance.IsPlaying(SndIdInGame.SND_SLIDING_SPRINT));
	}

	[Fact]
	public void TheSlidingSoundPlaysOnlyOnTheGround()
	{
		PlayerAvatar player = StartRun();
		Assert.True(SoundManager.Instance.IsPlaying(SndIdInGame.SND_SLIDING));
		// the introduction's bird is gone
		Assert.False(SoundManager.Instance.IsPlaying(SndIdInGame.SND_VEHICLE_BIRD_LOOP));
		Key(KeyCode.X, 0f);
		// The jump leaves the ground, so the sliding sound stops in the same frame. Two seconds
		// later the avatar has landed and the sound plays again.
		Assert.False(SoundManager.Instance.IsPlaying(SndIdInGame.SND_SLIDING));
		Host.Run(120);
		Assert.True(SoundManager.Instance.IsPlaying(SndIdInGame.SND_SLIDING));
	}
}
