/// <summary>
/// A friend of the signed-in social user. Picture is the profile picture address as the network
/// gives it; Picture128 is the same picture asked at 128 pixels ("?sz=128"), or the empty/null
/// Picture when there is none.
/// </summary>
public class SocialUserFriend
{
	public string Id { get; set; }
	public string Name { get; set; }
	public string Picture { get; set; }

	public string Picture128
	{
		get
		{
			if (string.IsNullOrEmpty(Picture))
			{
				return Picture;
			}
			return Picture + "?sz=128";
		}
	}
}
