/*
 * Declares the callback signatures that hand back backend, store, leaderboard, receipt,
 * daily-offer and mob challenge results, plus a state-switch enum for challenge handling. Most
 * callbacks take a bool res first and then the payload, such as a list, a Hashtable, a DateTime or
 * a marketId string. The two data-arrival callbacks and ServerDateBackEndRes have no such flag.
 */
using System.Collections;
using System.Collections.Generic;
using System;


public delegate void GarvaRoLeaderboardTypeListRes (bool res, List<LeaderboardType> lbt);
public delegate void GarvaRoReceiptValidatorRes (bool res, bool receiptIsValid);
public delegate void GarvaRoRes (bool res, string str);
public delegate void GarvaRoStartupQueryRes (bool res, StartupInfo info);
public delegate void OnNewDataArrivedFromDataStore ();
public delegate void OnNewDataArrivedFromBackend ();
public delegate void ServerDateBackEndRes (DateTime date);
public delegate void OnKonCmdRes (bool res, Hashtable ht);
public delegate void PurchaseRes_s_kongregate (bool res, string marketId);
public delegate void DailyOfferBackEndRes (bool res, DailyOfferInfo doi);

public delegate void FredMobGetChallengeListRes (bool res, List<FredMobData> mobDataList);
public delegate void FredMobGetChallengeRes (bool res, FredMobData mobData);
public delegate void FredMobGetChallengeStatusRes (bool res, FredMobStatus mobData);
public delegate void FredMobUpdateChallengeRes (bool res, bool deviceWonChallengeFirstTime);
public delegate void FredMobClaimPrizeRes (bool res, FredMobClaimPrize claimPrizeData);

/// <summary>
/// The values are pinned from 0 to 8, so each keeps its number if members are reordered.
/// </summary>
public enum FredMobStateSwitch
{
	NONE = 0,
	SHOW_LIST = 1,
	SHOW_CHALLENGE = 2,
	ADD_NEW = 3,
	ADD_NEW_AFTER_LAST = 4,
	ADD_NEW_AFTER_LAST_CLONE_SELECTED = 5,
	REMOVE_SELECTED = 6,
	SAVE_SELECTED_TO_FILE = 7,
	ADD_FROM_FILE = 8
}
