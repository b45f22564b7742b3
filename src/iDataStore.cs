/// <summary>
/// A place where the saved game is kept online (the game's web store, iCloud, Google Play).
/// SolnoLioDataStore picks one per platform and forwards to it; answers come through BackendRes.
/// </summary>
public interface iDataStore
{
	void OnEnable();

	void OnDisable();

	void Update();

	void ReadData(string username, BackendRes ber);

	void WriteData(string username, string data, BackendRes ber);

	void RemoveData(string username, BackendRes ber);

	bool IsAvailable();

	bool IsUserAuthenticated();

	void SetTestUserName(string un);
}
