using System;

/// <summary>
/// One versus race as set up in the versus list: its id, the track, what the player needs to
/// race it and the rewards (reward1 for the first win, reward2 for later wins).
/// </summary>
[Serializable]
public class VersusData
{
	public int id;

	public VersusTrackData track;

	public VersusRequirementsData requirements;

	public VersusRewardData reward1;

	public VersusRewardData reward2;

	/// <summary>
	/// True when the player meets the requirement (always, when there is none).
	/// </summary>
	public bool ValidateRequirements()
	{
		if (this.requirements == null)
		{
			return true;
		}
		switch (this.requirements.requirement)
		{
		case VersusRequirementType.PlayerLevel:
			return PlayerAccount.GameData.PlayerLevel >= this.requirements.value;
		case VersusRequirementType.Item:
		{
			ItemInfo item = this.GetItemInfoForRequirement();
			return item != null && item.Purchased;
		}
		default:
			return true;
		}
	}

	public string GetRequirementDescription()
	{
		if (this.requirements == null)
		{
			return string.Empty;
		}
		switch (this.requirements.requirement)
		{
		case VersusRequirementType.PlayerLevel:
			return "Reach level " + this.requirements.value + "!";
		case VersusRequirementType.Item:
		{
			ItemInfo item = this.GetItemInfoForRequirement();
			return (item != null) ? "Get " + item.Name + "!" : string.Empty;
		}
		default:
			return string.Empty;
		}
	}

	public GUI3DSkinType GetRequirementIcon()
	{
		if (this.requirements == null)
		{
			return GUI3DSkinType.None;
		}
		switch (this.requirements.requirement)
		{
		case VersusRequirementType.PlayerLevel:
			return GUI3DGlobalParameters.Instance.GetSkinType("MainMenu_Icons", "PlayerLevel");
		case VersusRequirementType.Item:
		{
			ItemInfo item = this.GetItemInfoForRequirement();
			return (item != null) ? GUI3DGlobalParameters.Instance.GetSkinType(item.PictureGroup, item.PictureName) : GUI3DSkinType.None;
		}
		default:
			return GUI3DSkinType.None;
		}
	}

	/// <summary>
	/// The shop item the requirement asks for; null for any other requirement.
	/// </summary>
	public ItemInfo GetItemInfoForRequirement()
	{
		if (this.requirements == null || this.requirements.requirement != VersusRequirementType.Item)
		{
			return null;
		}
		return MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(this.requirements.value);
	}
}
