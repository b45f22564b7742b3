/// <summary>
/// Internal Google+ contract. Login, logout and user and friend retrieval each take
/// SolnoLioGooglePlus success and error callbacks, while IsLoggedIn returns directly.
/// </summary>
internal interface SolriZaGooglePlus
{
	void Login (SolnoLioGooglePlus.OnLoginSuccess onSuccess, SolnoLioGooglePlus.OnLoginError onError);
	void Logout (SolnoLioGooglePlus.OnLogoutSuccess onSuccess, SolnoLioGooglePlus.OnLogoutError onError);
	bool IsLoggedIn ();
	void RetrieveUserInfo (SolnoLioGooglePlus.OnRetrieveUserInfoSuccess onSuccess, SolnoLioGooglePlus.OnRetrieveUserInfoError onError);
	void RetrieveFriendsInfo (SolnoLioGooglePlus.OnRetrieveFriendsInfoSuccess onSuccess, SolnoLioGooglePlus.OnRetrieveFriendsInfoError onError);
}
