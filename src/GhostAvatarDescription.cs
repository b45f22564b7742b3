using System;

/// <summary>
/// How a versus rival looks: the shop item ids of its character, hat, scarf, snowboard,
/// snowmobile, jetpack and bird (0: none). A description without a character is not valid.
/// </summary>
[Serializable]
public class GhostAvatarDescription
{
	public int characterId;

	public int hat;

	public int scarf;

	public int snowboard;

	public int snowmobile;

	public int jetpack;

	public int bird;

	public bool IsValid()
	{
		return this.characterId != 0;
	}
}
