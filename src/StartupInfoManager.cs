/*
 * Fetches startup settings from the server at most once per calendar day and otherwise reuses a
 * copy cached in PlayerPrefsWrapper. The cache is XOR-encrypted and Base64-encoded, and a saved
 * date records when it was written. Applying fresh info pushes prices, multiplayer limits and the
 * player's game data into PlayerAccount, and pushes a daily offer to SalesManager. While an
 * instance runs Update, it re-queries only the mob data once the cached next-mob time has passed,
 * and caches the answer. Mob progress is also written back into the cached JSON so it survives
 * until the next download.
 */
using System.Text;
using System;
using UnityEngine;

public class StartupInfoManager : MonoBehaviour {
	public delegate void StartupCallback(bool res);
	private const string key="REPLACE_WITH_STARTUP_INFO_KEY";

	/// <summary>
	/// Only one pending callback is kept; a second SendStartupInfo call replaces it.
	/// </summary>
	private static StartupCallback callback;
	/// <summary>
	/// Cleared at the start of each SendStartupInfo call, and set only by a successful download or
	/// by the cached path.
	/// </summary>
	private static bool startupInfoAvailable=false;
	public static bool IsStartupInfoAvailable() { return startupInfoAvailable; }
	private static StartupInfo startupInfo=null;
	public static StartupInfo StartupInfo { get { return startupInfo; } }

	/// <summary>
	/// Stays MinValue when no date is saved, so the first run always queries the server.
	/// </summary>
	static private DateTime lastUpdateDate=DateTime.MinValue;
	/// <summary>
	/// When true, the server is queried on every call regardless of the saved date.
	/// </summary>
	public static bool TEST_QUERY_ALWAYS=false;

	/// <summary>
	/// The cache is always loaded and applied first, so some info exists even if the download
	/// fails.
	/// </summary>
	public static void SendStartupInfo(StartupCallback cb) {
		LoadLocal ();

		startupInfoAvailable=false;
		callback = cb;
		// SI ES DE OTRO DIA INTENTAMOS DESCARGAR
		if(TEST_QUERY_ALWAYS || Mathf.Abs((float)(DateTime.Now.Date - lastUpdateDate.Date).TotalDays)>=1) {
			SolnoLioStartupQuery.SendStartupInfo (FredMobLanguage.DEFAULT, OnStartupInfo);
		}
		else {
			startupInfoAvailable = true;
			// The cached path reports false even though the info is marked available.
			callback(false);
		}
	}
	/// <summary>
	/// On failure, only the callback runs, and the cached info loaded earlier stays in place.
	/// </summary>
	private static void OnStartupInfo(bool res,StartupInfo info) {
		if(res) {
			SetStartupInfo (info,true);
			SaveLocal (info); // si no hubiera internet guardamos lo que llevamos online
			startupInfoAvailable=true;
		} else {
		}

		// The callback receives the server result on both success and failure.
		if(callback != null) callback (res);
	}
	/// <summary>
	/// Game data and multiplayer settings are applied only when sync is set and the info carries
	/// player game data; the daily offer is applied either way.
	/// </summary>
	private static void SetStartupInfo(StartupInfo info,bool sync) {
		startupInfo = info;
		if(sync && info != null && info.playerGameData != null && info.playerGameData != string.Empty) {
			// A value of -1 leaves the current price percent unchanged.
			if(info.priceMultiplier != -1f) PlayerAccount.GameData.Percent=info.priceMultiplier;

			// SERVER SIDE VS OPTIONS
			if(info.multiplayerQueryIntervalInMinutes > 0) VersusMatchListDataCache.CacheValidTimeInMinutes = info.multiplayerQueryIntervalInMinutes;
			// A zero or negative value from the server keeps the local setting.
			if(info.maxMultiplayerMatchesPerDay > 0) PlayerAccount.GameData.MaxMultiplayerMatchesPerDay = info.maxMultiplayerMatchesPerDay;
			if(info.multiplayerMatchCostInGems > 0) PlayerAccount.GameData.MultiplayerMatchCostInGems = info.multiplayerMatchCostInGems;

			// Local game data is saved before it is synced with the server copy.
			PlayerAccount.GameData.Save ();
			PlayerAccount.GameData.Sync(info.playerGameData);

		}
		if(info.dailyOffer != null) {
			SalesManager.Instance.SetDailyOffer(info.dailyOffer);
		}
	}

	// Almacena Información de disco o de Servidor //////////////////////////////////////////////////////
	private static bool LoadLocal() {
		// Reads the date written by SaveLocal, which is stored with DateTime.ToString and parsed
		// back with DateTime.Parse.
		string strDate = PlayerPrefsWrapper.GetString ("StartupInfoUpdateDate", string.Empty);
		if(strDate != string.Empty) {
			lastUpdateDate = DateTime.Parse (strDate);
		} else {
			lastUpdateDate=DateTime.MinValue;
		}
		string info;
		info = GetStartupInfoString();
		// The cached info is applied without sync, so cached game data is never pushed into
		// PlayerAccount.
		if(!string.IsNullOrEmpty (info)) {
			StartupInfo sinfo = new StartupInfo(info);
			SetStartupInfo (sinfo,false);
			return true;
		}
		return false;
	}
	private static void SaveLocal(StartupInfo info) {
		// Storing today's date makes later calls on the same day use the cache.
		PlayerPrefsWrapper.SetString ("StartupInfoUpdateDate", DateTime.Now.Date.ToString ());
		SaveStartupInfoString (info.json);
	}

	// Almacéns en PlayerPrefsWrapper /////////////////////////////////////
	private static string GetStartupInfoString() {
		// Returns null when nothing has been stored yet.
		string strBase64 = PlayerPrefsWrapper.GetString ("StartupInfo", string.Empty);
		if(strBase64 != string.Empty) {
			byte[] baseBA = StringUtil.DecodeFrom64ToByteArray (strBase64);
			// Steps run in reverse of SaveStartupInfoString: Base64 decode, XOR with the key, then
			// ASCII decode.
			byte[] encrBA = XOREncryption.Decrypt (baseBA, key);
			string decrStr = System.Text.Encoding.ASCII.GetString (encrBA);
			return decrStr;
		}
		return null;
	}
	private static void SaveStartupInfoString(string startupInfoStr) {
		// ASCII bytes are XOR-encrypted with the key and Base64-encoded, which is the format
		// GetStartupInfoString reads back.
		byte[] baseBA = System.Text.Encoding.ASCII.GetBytes (startupInfoStr);
		byte[] encrBA = XOREncryption.Encrypt (baseBA, key);
		string strBase64 = StringUtil.EncodeTo64 (encrBA);
		PlayerPrefsWrapper.SetString ("StartupInfo", strBase64);
	}


	// Se invoca al completar una misión para cachearlo y que no espere a la próxima descarga
	public static void CompleteCurrentMob() {
		// Requires startupInfo to be set, because startupInfo rewrites the cached JSON.
		string json = GetStartupInfoString ();
		// The cache is left unchanged when the rewrite returns null or empty.
		json = startupInfo.CompleteCurrentMobAndUpdateJson (json);
		if(!string.IsNullOrEmpty (json)) {
			SaveStartupInfoString(json);
		}
	}
	// Cacheamos el progreso (queda el local para el próximo encuentro)
	public static void UpdateCurrentMobProgress(int amount) {
		// Same pattern as CompleteCurrentMob, with amount passed through to the update.
		string json = GetStartupInfoString ();
		json = startupInfo.UpdateCurrentMobProgressAndUpdateJson(amount,json);
		if(!string.IsNullOrEmpty(json)) {
			SaveStartupInfoString(json);
		}
	}
	/// <summary>
	/// Per-instance flags: one blocks overlapping mob queries, the other blocks repeats after a
	/// success.
	/// </summary>
	private bool updateMobQueryInProgress=false;
	private bool updateMobQueryDone=false;
	/// <summary>
	/// Regaining focus or resuming allows one more mob query once the next-mob time has passed.
	/// </summary>
	public void OnApplicationFocus(bool focus) {
		if(focus) updateMobQueryDone=false;
	}
	void OnApplicationPause(bool paused) {
		if(!paused) updateMobQueryDone=false;
	}
	public void Update() {
		UpdateAvailableMobs();
	}
	/// <summary>
	/// Static, so all instances share a single cooldown.
	/// </summary>
	private static float startupInfoQueryCooldown=0f;
	private void UpdateAvailableMobs() {
		// Counts down in seconds every frame; the query waits until it drops below zero.
		startupInfoQueryCooldown-=Time.deltaTime;
		// A mob query goes out only when no token or mob request is pending, startup info is
		// loaded with a real next-mob time that has already passed in UTC, and no query is cooling
		// down, done or in flight.
		if(!CmdGetToken.IsWaiting() 
		   && !FredMobManager.IsWaiting () 
		   && startupInfoAvailable 
		   && startupInfo != null 
		   && startupInfo.nextMobDate != DateTime.MinValue 
		   && DateTime.UtcNow > startupInfo.nextMobDate
		   && startupInfoQueryCooldown<0
		   && !updateMobQueryDone
		   && !updateMobQueryInProgress) { // CARGAMOS DE NUEVO LA INFORMACION
			// Set before sending so the following frames don't send again.
			updateMobQueryInProgress=true;
			SolnoLioStartupQuery.SendStartupInfoFredMobsOnly (FredMobLanguage.DEFAULT, OnStartupInfoFredMobsOnly);
		}
	}
	private void OnStartupInfoFredMobsOnly(bool res,StartupInfo info) {
		Debug.Log ("Respuesta del server");
		// After a failure, the query repeats roughly one second later, because the done flag stays
		// false.
		startupInfoQueryCooldown=1f; // some cooldown
		updateMobQueryInProgress=false;
		if(res) {
			// Only the next-mob time and a non-null current mob are copied over; the rest of the
			// cached info is kept.
			updateMobQueryDone=true;
			// WE COULD FORGET ABOUT PREVIOUS CURRENT TARGET
			startupInfo.nextMobDate = info.nextMobDate;
			if(info.mobCurrent != null) {
				startupInfo.mobCurrent = info.mobCurrent;
			}
			// Saving also stamps today's date, so a later SendStartupInfo on the same day uses
			// this cache.
			SaveLocal (startupInfo);
		}
	}


}
