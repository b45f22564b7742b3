using UnityEngine;

/// <summary>
/// The track of a versus race, laid from the race's VersusTrackData: after the start straight the
/// start chunk (the first of chunksIds), then chunks of the other ids in an order drawn from the
/// track's seed, so every race of that track is laid alike (a recorded ghost replays on the same
/// chunks). Segments are set on the component, each named by its id; an id with no segment gets
/// the default one. The race starts at the player's start and its end line is the level's length
/// along the track: an avatar that passes it (a ghost by its ridden or replayed distance) has hit
/// the end. The track is laid ahead of a leading ghost too. Besides the segments' coins, a chunk
/// past the start gets one of the race's items (VersusTrackData.itemsIds: an NPC by its NpcType
/// name, a pickup by ItemPlacerManager's ids) with itemChance, somewhere across its floor, drawn
/// from the track's seed too.
/// </summary>
public class VersusTrackGenerator : TrackGenerator
{
	private static VersusTrackGenerator instance;

	public float startFlagPosition;
	public float endFlagPosition;

	public float itemChance = 0.3f;

	private System.Random random;

	private System.Random itemsRandom;

	private string[] itemsIds;

	private string[] chunksIds;

	private int laidChunks;

	public static VersusTrackGenerator Instance
	{
		get { return instance; }
	}

	public float StartFlagPosition
	{
		get { return startFlagPosition; }
	}

	public float EndFlagPosition
	{
		get { return endFlagPosition; }
	}

	private void Awake()
	{
		instance = this;
	}

	public override void ResetGenerator()
	{
		base.ResetGenerator();
		VersusData versus = LevelStartPreferences.VersusData;
		VersusTrackData track = versus != null && versus.track != null ? versus.track : new VersusTrackData();
		this.random = new System.Random(track.seed);
		this.chunksIds = track.chunksIds;
		this.itemsRandom = new System.Random(track.seed);
		this.itemsIds = track.itemsIds;
		this.laidChunks = 0;
		this.startFlagPosition = MonoBehaviorSingleton<TrackManager>.Instance.playerStartDistance;
		LevelDataInfo level = LevelsDataManager.Instance.GetLevelDataById(LevelStartPreferences.CurrentLevelSelect);
		if (level != null)
		{
			this.endFlagPosition = level.Length;
		}
	}

	protected override Segment PickSegment()
	{
		string id = this.laidChunks == 0 ? this.chunksIds[0] : this.chunksIds[2 + this.random.Next(this.chunksIds.Length - 2)];
		this.laidChunks++;
		foreach (Segment segment in this.segments)
		{
			if (segment.id == id)
			{
				return segment;
			}
		}
		return this.segments[0];
	}

	public override void AddItemsChunk(TrackChunkBehavior newChunk)
	{
		base.AddItemsChunk(newChunk);
		TrackChunk chunk = newChunk.chunk;
		if (this.itemsIds == null || this.itemsIds.Length == 0 || chunk.absoluteDistance < this.startFlagPosition || this.itemsRandom.NextDouble() >= this.itemChance)
		{
			return;
		}
		string itemId = this.itemsIds[this.itemsRandom.Next(this.itemsIds.Length)];
		TrackChunkHitInfo place = chunk.CalculateHitInfo((float)this.itemsRandom.NextDouble() * chunk.Length());
		Vector3 position = place.waypoint.GetTrackPosition(((float)this.itemsRandom.NextDouble() * 1.4f - 0.7f) * place.waypoint.halfWidth);
		NpcType npc;
		bool isNpc = System.Enum.TryParse(itemId, true, out npc);
		newChunk.QueueItem(itemId, isNpc ? ItemType.Breakable : ItemPlacerManager.GetItemType(itemId), isNpc ? position : position + place.hitNormal);
	}

	private void Update()
	{
		TrackPath track = MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath;
		if (!MonoBehaviorSingleton<VersusManager>.Instance.IsVersusActive || !CharHelper.Available || track == null || track.Generator != this)
		{
			return;
		}
		PlayerAvatar player = CharHelper.GetAvatar();
		if (player.Alive && player.physics.lastChunkBelowHitInfo.pathDistanceAbsolute >= this.endFlagPosition)
		{
			player.flags.VersusEndHit();
		}
		foreach (GhostAvatar ghost in MonoBehaviorSingleton<GhostManager>.Instance.GetGhosts())
		{
			// The track is laid ahead of a ghost that leads as it is ahead of the player.
			while (track.GetLastChunk().absoluteDistance + track.GetLastChunk().Length() - ghost.ghostRecordingPlayer.travelledDistanceAbsolute < MonoBehaviorSingleton<TrackManager>.Instance.aheadDistance)
			{
				track.AddChunk();
			}
			if (ghost.Alive && !ghost.flags.versusEndHit && ghost.ghostRecordingPlayer.travelledDistanceAbsolute >= this.endFlagPosition)
			{
				ghost.flags.VersusEndHit();
				ghost.avatarStateMachine.SwitchTo(ActionCode.VERSUS_FINISHED);
			}
		}
	}
}
