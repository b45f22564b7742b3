/// <summary>
/// The Google+ sign-in callbacks shared by SolnoLioGP and the SolriZaGooglePlus implementations.
/// </summary>
public class SolnoLioGooglePlus
{
	public delegate void OnLoginSuccess();
	public delegate void OnLoginError(string error);
	public delegate void OnLogoutSuccess();
	public delegate void OnLogoutError(string error);
	public delegate void OnRetrieveUserInfoSuccess(SocialUserData userData);
	public delegate void OnRetrieveUserInfoError(string error);
	public delegate void OnRetrieveFriendsInfoSuccess(SocialUserFriend[] friends);
	public delegate void OnRetrieveFriendsInfoError(string error);
}
