using UnityEngine;

/// <summary>
/// One mission: reach ParameterAmount of something. The missions manager fills the fields and
/// takes the progress that the mission reports (IMissionProgressReceiver); GameData keeps id,
/// difficulty, iteration and progress of the active ones.
/// A tag marks a mission that points at something (a shop item, ...), described by the tag text.
/// type is what the mission counts and vehicleType the vehicle it needs (None: any).
/// </summary>
public class Mission : MonoBehaviour
{
	public int id;

	public MissionType type;

	public VehicleType vehicleType = VehicleType.None;

	public int difficulty;

	public int iteration;

	public int progress;

	public int ParameterAmount;

	public MissionIconType iconType;

	public bool completed;

	public bool missionActive;

	/// <summary>
	/// The text shown; "{0}" in it stands for ParameterAmount.
	/// </summary>
	public string missionName = string.Empty;

	public string tagDescription = string.Empty;

	public string GetName()
	{
		return this.missionName;
	}

	/// <summary>
	/// The progress as it is now, during a run too.
	/// </summary>
	public virtual int GetProgressRealTime()
	{
		return this.progress;
	}

	public string ReplaceWildcardsInName(string name)
	{
		return name.Replace("{0}", this.ParameterAmount.ToString());
	}

	public bool HasTag()
	{
		return !string.IsNullOrEmpty(this.tagDescription);
	}

	public string GetTagDescription()
	{
		return this.tagDescription;
	}

	/// <summary>
	/// Completes the mission without playing it (paid for by the caller).
	/// </summary>
	public void SkipMission()
	{
		this.progress = this.ParameterAmount;
		this.completed = true;
	}
}
