/// <summary>
/// Names the skin of a mission icon: the skin in the "Mission_Icons" group is named after the
/// icon. None (and the count entry) has no skin.
/// </summary>
public class MissionIconFactory
{
	public static string GetSkinId(MissionIconType icon)
	{
		if (icon == MissionIconType.None || icon == MissionIconType.ENUM_SIZE)
		{
			return null;
		}
		return icon.ToString();
	}
}
