/// <summary>
/// Game modes; the zero default is None, and Normal is 1.
/// </summary>
public enum GameMode{
	None,
	Normal,
	Mob,
	VersusSinglePlayer,
	VersusMultiplayerSendMatch,
	VersusMultiplayerReplyMatch,
}
