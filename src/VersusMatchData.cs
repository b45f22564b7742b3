using UnityEngine;

/// <summary>
/// A multiplayer versus match between two players: the sender races first (description of the
/// rider, recorded path, time) and the receiver then tries to beat that time within
/// MaxReceiverRetries attempts. Times are in milliseconds; 0 means the finish was not reached.
/// </summary>
public class VersusMatchData
{
	public const int MaxReceiverRetries = 3;

	public string MatchId = string.Empty;

	public int VersusId;

	public int Seed;

	public string SenderId = string.Empty;

	public string ReceiverId = string.Empty;

	public int SenderEndTimeMs;

	public int ReceiverEndTimeMs;

	public int SenderRetries;

	public int ReceiverRetries;

	private GhostAvatarDescription senderDescription;

	private GhostRecordedPosition[] senderPath;

	public GhostAvatarDescription GetSenderDescription()
	{
		return this.senderDescription;
	}

	public void SetSenderDescription(GhostAvatarDescription description)
	{
		this.senderDescription = description;
	}

	/// <summary>
	/// The sender's recorded run (GhostRecorder), in race time order.
	/// </summary>
	public GhostRecordedPosition[] GetSenderPath()
	{
		return this.senderPath;
	}

	public void SetSenderPath(GhostRecordedPosition[] path)
	{
		this.senderPath = path;
	}

	public int GetReceiverRetriesLeft()
	{
		return Mathf.Max(0, MaxReceiverRetries - this.ReceiverRetries);
	}

	/// <summary>
	/// The receiver wins only with a finish time below the sender's.
	/// </summary>
	public bool IsWonBySender()
	{
		return !(this.ReceiverEndTimeMs > 0 && this.ReceiverEndTimeMs < this.SenderEndTimeMs);
	}

	/// <summary>
	/// Finished once the receiver has won or has no retries left.
	/// </summary>
	public bool IsFinished()
	{
		return !this.IsWonBySender() || this.GetReceiverRetriesLeft() == 0;
	}
}
