using UnityEngine;

/// <summary>
/// Keeps the track of the run: a TrackPath laid by the generator for this run (the introduction
/// one while the opening cutscene plays, the tutorial one when the run starts the tutorial, the
/// main one otherwise), built aheadDistance ahead of the player and dropped chunksKeptBehind
/// chunks behind the chunk under him. Queued items are made itemsPerFrame a frame. The generators
/// are set on the object or found among its children (the main one is any that is neither the
/// tutorial nor the introduction generator).
/// </summary>
public class TrackManager : MonoBehaviorSingleton<TrackManager>
{
	public TrackGenerator mainTrackGenerator;
	public TrackGenerator tutorialTrackGenerator;
	public TrackGenerator introductionTrackGenerator;

	public float startStraightLength = 40f;
	public float aheadDistance = 300f;
	public int chunksKeptBehind = 2;
	public int itemsPerFrame = 2;

	/// <summary>
	/// Where the player starts, along the first chunk, and how high above its floor.
	/// </summary>
	public float playerStartDistance = 10f;
	public float playerStartHeight = 1f;

	private TrackPath currentPath;

	public TrackPath CurrentPath
	{
		get { return currentPath; }
	}

	/// <summary>
	/// The chunks of the current path made since lastChunkId, which moves on to the newest: what a
	/// spawner has not filled yet.
	/// </summary>
	public System.Collections.Generic.List<TrackChunkBehavior> NewChunks(ref int lastChunkId)
	{
		System.Collections.Generic.List<TrackChunkBehavior> chunks = new System.Collections.Generic.List<TrackChunkBehavior>();
		if (currentPath == null || currentPath.GetLastChunk() == null)
		{
			return chunks;
		}
		int lastId = currentPath.GetLastChunk().id;
		for (int id = lastChunkId + 1; id <= lastId; id++)
		{
			TrackChunkBehavior chunk = currentPath.GetChunkBehavior(id);
			if (chunk != null)
			{
				chunks.Add(chunk);
			}
		}
		lastChunkId = lastId;
		return chunks;
	}

	public TrackGenerator MainTrackGenerator
	{
		get { return mainTrackGenerator; }
	}

	public TrackGenerator TutorialTrackGenerator
	{
		get { return tutorialTrackGenerator; }
	}

	public TrackGenerator IntroductionTrackGenerator
	{
		get { return introductionTrackGenerator; }
	}

	/// <summary>
	/// True while the player is on the other side of a portal; set by whoever moves him through
	/// it, cleared by Reset.
	/// </summary>
	public bool InsidePortal { get; set; }

	public bool TutorialActive
	{
		get { return currentPath != null && tutorialTrackGenerator != null && currentPath.Generator == tutorialTrackGenerator; }
	}

	protected override void Initialize()
	{
		FindGenerators();
	}

	private void FindGenerators()
	{
		if (tutorialTrackGenerator == null)
		{
			tutorialTrackGenerator = GetComponentInChildren<TutorialTrackGenerator>();
		}
		if (introductionTrackGenerator == null)
		{
			introductionTrackGenerator = GetComponentInChildren<IntroductionTrackGenerator>();
		}
		if (mainTrackGenerator == null)
		{
			foreach (TrackGenerator generator in GetComponentsInChildren<TrackGenerator>())
			{
				if (generator != tutorialTrackGenerator && generator != introductionTrackGenerator)
				{
					mainTrackGenerator = generator;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Drops the old track and lays a new one: a straight start, then chunks up to aheadDistance.
	/// </summary>
	public void Reset()
	{
		if (currentPath != null)
		{
			currentPath.RemoveAllChunks();
		}
		InsidePortal = false;
		if (mainTrackGenerator == null)
		{
			// The generators were not there yet when this object woke.
			FindGenerators();
		}

		TrackGenerator generator = mainTrackGenerator;
		if (introductionTrackGenerator != null && MonoBehaviorSingleton<IntroductionManager>.Instance.IsIntroductionActive())
		{
			generator = introductionTrackGenerator;
		}
		else if (tutorialTrackGenerator != null && LevelStartPreferences.StartTutorial)
		{
			generator = tutorialTrackGenerator;
		}

		generator.ResetGenerator();
		currentPath = new TrackPath(generator, transform.position, transform.rotation);
		currentPath.AddStraightChunk(startStraightLength);
		float length = startStraightLength;
		while (length < aheadDistance)
		{
			currentPath.AddChunk();
			length += currentPath.GetLastChunk().Length();
		}

		if (TutorialActive)
		{
			(tutorialTrackGenerator as TutorialTrackGenerator).ActivateGUI();
		}
	}

	/// <summary>
	/// Puts the player on the first chunk, playerStartDistance along it, facing down the track.
	/// </summary>
	public void SetupPlayerPosition()
	{
		PlayerAvatar player = CharHelper.GetAvatar();
		TrackChunkHitInfo start = currentPath.GetFirstChunk().CalculateHitInfo(playerStartDistance);
		player.trans.position = start.hitPoint + start.hitNormal * playerStartHeight;
		player.trans.rotation = Quaternion.LookRotation(start.hitForward, start.hitNormal);
		player.PositionWasResetted();
	}

	public bool HasItemType(ItemType itemType)
	{
		return currentPath.HasItemType(itemType);
	}

	private void Update()
	{
		if (currentPath == null)
		{
			return;
		}
		PlayerAvatar player = CharHelper.GetAvatar();
		if (player == null)
		{
			return;
		}

		while (currentPath.GetLastChunkDistanceToPlayer(player) < aheadDistance)
		{
			currentPath.AddChunk();
		}

		TrackChunk below = player.physics.lastChunkBelowHitInfo.chunk;
		if (below != null)
		{
			currentPath.RemoveChunksWithIdBelow(below.id - chunksKeptBehind);
		}

		currentPath.CreateItemsInQueue(itemsPerFrame);
	}
}
