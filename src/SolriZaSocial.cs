/// <summary>
/// Internal social contract. Twitter covers init with consumer key and secret, login state, login
/// dialog, logout and status posts. Facebook covers init by application id, login state, token
/// extension, login, logout, message posts and user and friend retrieval.
/// </summary>
internal interface SolriZaSocial
{
	// Twitter functions
	void InitTwitter (string consumerKey, string consumerSecret);
	bool IsTwitterLoggedIn ();
	void ShowTwitterOauthLoginDialog ();
	void LogoutTwitter ();
	void PostTwitterStatusUpdate (string status);

	// Facebook functions
	void InitFacebook (string applicationId);
	bool IsLoggedIn ();
	void ExtendFacebookAccessToken ();
	void LoginFacebook();
	void LogoutFacebook();
	void PostMessage (string msg, string caption, string description, string name, string picture, string link);
	void RetrieveUserInfo ();
	void RetrieveUserFriends ();
}
