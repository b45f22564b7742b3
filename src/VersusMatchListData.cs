using System.Collections.Generic;

/// <summary>
/// The player's versus matches as the match server lists them: the ones the player sent and the
/// ones the player received.
/// </summary>
public class VersusMatchListData
{
	private List<VersusMatchData> sentMatches;

	private List<VersusMatchData> receivedMatches;

	public VersusMatchListData()
	{
		this.sentMatches = new List<VersusMatchData>();
		this.receivedMatches = new List<VersusMatchData>();
	}

	public VersusMatchListData(List<VersusMatchData> sentMatches, List<VersusMatchData> receivedMatches)
	{
		this.sentMatches = sentMatches;
		this.receivedMatches = receivedMatches;
	}

	public List<VersusMatchData> SentMatches
	{
		get
		{
			return this.sentMatches;
		}
	}

	public List<VersusMatchData> ReceivedMatches
	{
		get
		{
			return this.receivedMatches;
		}
	}

	public int GetCount()
	{
		return this.sentMatches.Count + this.receivedMatches.Count;
	}

	/// <summary>
	/// The received matches the player can still race: not finished and with the sender's rider.
	/// </summary>
	public VersusMatchData[] GetReceivedAndNotFinishedMatchesWithDescription()
	{
		return this.receivedMatches.FindAll(x => !x.IsFinished() && x.GetSenderDescription() != null).ToArray();
	}
}
